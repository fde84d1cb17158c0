// Withheld under the project's rule on hidden strings: the key sequence of the string decoder
// (StringTable.cs) is not in the first commit and is not written here. Enumerating it stops with an error.
using System;

internal static class Enumerators
{
  internal sealed class XorSequence : ITypedEnumerable<int>
  {
    public int sub;

    public XorSequence(int state)
    {
    }

    public IValueEnumerator<int> GetEnumerator()
    {
      throw new NotSupportedException("The string decoder's key sequence is withheld.");
    }

    public IValueSource GetBundle() => this.GetEnumerator();
  }
}
