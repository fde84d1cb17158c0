/*
 * Collects indices of export writer items into two concurrent bags as CollectMatch is called, then
 * AppendReport turns them into one report entry. Each non-empty bag becomes a section with a
 * header from ResourceStrings and its indices sorted ascending and joined by a separator. Both
 * sections go into one string, and nothing is added when both bags are empty.
 */
using System;
using System.Collections.Generic;

internal sealed class ShapeDiagnostics : ToolChange {
    public System.Collections.Concurrent.ConcurrentBag<int> PrimaryIndices = new System.Collections.Concurrent.ConcurrentBag<int>();
    
    public System.Collections.Concurrent.ConcurrentBag<int> SecondaryIndices = new System.Collections.Concurrent.ConcurrentBag<int>();
    
    public override void AppendReport( List<string> lines) {
        string text = string.Empty;
        if (PrimaryIndices.Count > 0) {
            text += StringTable.GetString(-1394830031);
            text += ResourceStrings.InvertedNormalsFound();
            text += StringTable.GetString(-1394830024);
            text += ResourceStrings.UnknownText();
            text += StringTable.GetString(-1394825670);
            
            // A ConcurrentBag has no order, so OrderBy with an identity key sorts the indices
            // ascending; the key delegate is created once and cached in a static field by ??=.
            text += string.Join(StringTable.GetString(-1394830034), (System.Collections.Generic.IEnumerable<int>)System.Linq.Enumerable.OrderBy<int, int>((System.Collections.Generic.IEnumerable<int>)PrimaryIndices, KeySelectors.PrimarySelector ??= KeySelectors.Instance.IdentityPrimary));
            text += StringTable.GetString(-1394830058);
            
            text += Environment.NewLine;
        }
        if (SecondaryIndices.Count > 0) {
            text += StringTable.GetString(-1394830031);
            text += ResourceStrings.DegenerateTrianglesFound();
            text += StringTable.GetString(-1394830024);
            text += ResourceStrings.UnknownText();
            text += StringTable.GetString(-1394825670);
            
            text += string.Join(StringTable.GetString(-1394830034), (System.Collections.Generic.IEnumerable<int>)System.Linq.Enumerable.OrderBy<int, int>((System.Collections.Generic.IEnumerable<int>)SecondaryIndices, KeySelectors.SecondarySelector ??= KeySelectors.Instance.IdentitySecondary));
            text += StringTable.GetString(-1394830058);
            
            text += Environment.NewLine;
        }
        if (!string.IsNullOrEmpty(text)) {
            lines.Add(text);
        }
    }
    
    public override void CollectMatch( LayerItem item,  int index,  int count) {
        ExportWriterBase writer = item as ExportWriterBase;
        if (writer == null) {
            return;
        }
        // The last index is never recorded as primary. Example: with count 5, index 4 is skipped
        // even when UsedCount is 0.
        if (writer.UsedCount == 0 && index < count - 1) {
            PrimaryIndices.Add(index);
        }
        // The secondary test, SavedCount below 1000, is independent of the primary one, so the
        // same index can land in both bags.
        if (writer.SavedCount < 1000) {
            SecondaryIndices.Add(index);
        }
    }
    
    [Serializable]
    private sealed class KeySelectors {
        public static Func<int, int>? PrimarySelector;
        
        public static Func<int, int>? SecondarySelector;
        
        public static readonly KeySelectors Instance = new KeySelectors();
        
        internal int IdentityPrimary( int value) {
            return value;
        }
        
        internal int IdentitySecondary( int value) {
            return value;
        }
    }
}
