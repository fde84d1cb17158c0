// Withheld under the project's rule on hidden strings: the parts of the decoder that the first
// commit does not hold are declared here with only what StringTable.cs uses; nothing here decodes.
using System;

internal static partial class StringTable
{
  [Flags]
  internal enum CallerFlags
  {
    RuntimeInvoked = 1,
    Untrusted = 2,
    Trusted = 16,
  }

  // Callers name the decoder's one method in these forms too.
  internal static string Get(int id) => StringTable.GetString(id);

  internal static string lkx(int id) => StringTable.GetString(id);
}

internal static class yy
{
  internal static string lkx(int id) => StringTable.GetString(id);
}
