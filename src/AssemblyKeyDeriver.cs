// Withheld under the project's rule on hidden strings: the key derivation of the string decoder
// (StringTable.cs) is not in the first commit and is not written here. A call stops with an error.
using System;

internal static class AssemblyKeyDeriver
{
  internal static long DeriveKey()
  {
    throw new NotSupportedException("The string decoder's key derivation is withheld.");
  }
}
