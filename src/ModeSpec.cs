/*
 * Parses one text line into a typed entry: the line is split on a separator with empty pieces
 * dropped, the second piece becomes Kind and the third Source. Depth is the size of Kind or, for
 * one special kind, the sum of the sizes of two operand pieces. A line with fewer than three
 * pieces leaves every field at its default.
 */
using System;

internal sealed class ModeSpec
{
    public int Depth;
    public int Flags;
    public string Header = string.Empty;
    public string Kind = string.Empty;
    public string Left = string.Empty;
    public string Right = string.Empty;
    public string Source = string.Empty;

    public ModeSpec(string line)
    {
        string[] parts = line.Split(new string[] { StringTable.lkx(-1394820649) }, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length >= 3)
        {
            // The first piece is never read.
            Source = parts[2];
            Kind = parts[1];
            // This kind reads parts[3] when present; a line with only three parts leaves
            // Right empty.
            if (Kind.Equals(StringTable.lkx(-1394772604)))
            {
                Left = parts[2];
                Right = parts.Length > 3 ? parts[3] : string.Empty;
                // Sizes add, so operands of sizes 4 and 2 give Depth 6.
                Depth = GetTypeSize(Left) + GetTypeSize(Right);
                return;
            }
            Depth = GetTypeSize(Kind);
        }
    }

    private int GetTypeSize(string type)
    {
        // Returns a fixed size for each recognised name using exact, case-sensitive comparison;
        // any other name returns 0 and adds nothing to Depth.
        if (type.Equals(StringTable.lkx(-1394772536)))
        {
            return 4;
        }
        if (type.Equals(StringTable.lkx(-1394772599)))
        {
            return 1;
        }
        if (type.Equals(StringTable.lkx(-1394772610)))
        {
            return 1;
        }
        if (type.Equals(StringTable.lkx(-1394772638)))
        {
            return 2;
        }
        if (type.Equals(StringTable.lkx(-1394772650)))
        {
            return 2;
        }
        if (type.Equals(StringTable.lkx(-1394772647)))
        {
            return 4;
        }
        if (type.Equals(StringTable.lkx(-1394772657)))
        {
            return 4;
        }
        if (type.Equals(StringTable.lkx(-1394772548)))
        {
            return 8;
        }
        return 0;
    }
}
