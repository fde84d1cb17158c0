/*
 * Builds and opens a nested tree of settings pages, reads and writes per-layer image tiles as a
 * 32-byte header plus bit-run encoded blocks, joins line-segment contours, and answers resource
 * lookups by loading a mapped assembly. The command's OpenSettingsPanel assembles ExposureJob
 * nodes and presenters and hands them to ItemSelectionController. ImageTile takes all sizes from
 * the FrameRecord passed in as the exporter. AssemblyResolver builds its name map lazily under a
 * lock and caches each loaded assembly in its entry.
 */
using System.Collections.Generic;
using System.Linq;

[Flag((byte)1)]
[FlagAttribute2((byte)0)]
[Command("Configuration", SettingsCategory.File, "Will open the configuration panel.", 0)]
sealed class ConfigurationPanelCommand : CommandBase
{
    public ConfigurationPanelCommand() : base(StringTable.GetString(-1394805748 ))
    {
        SetText(StringTable.GetString(-1394812701 ));
        SetToolTip(StringTable.GetString(-1394812701 ));
        SetImage(BitmapCache.GetCachedBitmap166());
        // The four key flags are combined with bitwise OR into one shortcut value; how that value
        // maps to keystrokes is up to the key service.
        SetShortcut(MiteZa.fservices.KeyService.FKey.F1 | MiteZa.fservices.KeyService.FKey.A | MiteZa.fservices.KeyService.FKey.Shift | MiteZa.fservices.KeyService.FKey.Control);
    }

    protected override void OnExecute(System.EventArgs e)
    {
        base.OnExecute(e);
        // Both selections are null here, so the controller receives no requested page or section.
        OpenSettingsPanel(null, null);
    }

    public void OpenSettingsPanel(string selectedPage, string selectedSection)
    {
        // When the license check fails the method returns without building or showing anything.
        if (!LicenseVerifier.IsLicenseValid()) return;

        // Only two top-level entries go into this list, general and machines; every other page is
        // nested under general.
        List<IModelItem> pages = new List<IModelItem>();

        // Each ExposureJob takes a title, a description, the license service, a tier and the
        // ModelMesh values it covers; child pages are attached through GetChildren().Add.
        ExposureJob general = new ExposureJob(StringTable.GetString(-1394853002), ResourceStrings.GeneralSettingsDescription(), AppHost.Host.GetLicenseService(), SettingTier.General, new List<ModelMesh>() { ModelMesh.InterfaceLanguage, ModelMesh.Layout, ModelMesh.Toolbar, ModelMesh.StartUp, ModelMesh.Units });
        general.GetChildren().Add(new ExposureJob(StringTable.GetString(-1394741260), ResourceStrings.InterfaceSettingsDescription(), AppHost.Host.GetLicenseService(), SettingTier.Interface, new List<ModelMesh>() { ModelMesh.ObjectManipulator, ModelMesh.RightClickMenu, ModelMesh.LastCommand, ModelMesh.Performance, ModelMesh.Mouse3D, ModelMesh.SliceTrackBar }));
        general.GetChildren().Add(new ToolbarEditorPresenter(AppHost.Host.GetMainWindowView()));

        ExposureJob display = new ExposureJob(StringTable.GetString(-1394813274), ResourceStrings.DisplaySettingsDescription(), AppHost.Host.GetLicenseService(), SettingTier.Display, new List<ModelMesh>() { ModelMesh.BuildPlatform, ModelMesh.Creases });
        display.GetChildren().Add(new ExposureJob(StringTable.GetString(-1394812138), ResourceStrings.ColorSettingsDescription(), AppHost.Host.GetLicenseService(), SettingTier.Display, new List<ModelMesh>() { ModelMesh.Colors, ModelMesh.PartColor }));
        display.GetChildren().Add(new ExposureJob(StringTable.GetString(-1394845495), ResourceStrings.WarningSettingsDescription(), AppHost.Host.GetLicenseService(), SettingTier.Display, new List<ModelMesh>() { ModelMesh.PlatformWarnings, ModelMesh.Cups, ModelMesh.Overhang, ModelMesh.Islands, ModelMesh.Intersections }));
        // display is filled with its two children before it is attached, so it arrives under
        // general as a complete subtree.
        general.GetChildren().Add(display);

        // The format children share description strings with their export counterparts: the Slc,
        // Svg and Ply entries here use the same StringTable ids as the export ones.
        ExposureJob import = new ExposureJob(StringTable.GetString(-1394741275), ResourceStrings.ImportSettingsDescription(), AppHost.Host.GetLicenseService(), SettingTier.Import, new List<ModelMesh>() { ModelMesh.ImportOptions });
        import.GetChildren().Add(new ExposureJob(StringTable.GetString(-1394741272), StringTable.GetString(-1394741288), AppHost.Host.GetLicenseService(), SettingTier.Import, new List<ModelMesh>() { ModelMesh.Slc }));
        import.GetChildren().Add(new ExposureJob(StringTable.GetString(-1394741298), StringTable.GetString(-1394741314), AppHost.Host.GetLicenseService(), SettingTier.Import, new List<ModelMesh>() { ModelMesh.Svg }));
        import.GetChildren().Add(new ExposureJob(StringTable.GetString(-1394741340), StringTable.GetString(-1394741356), AppHost.Host.GetLicenseService(), SettingTier.Import, new List<ModelMesh>() { ModelMesh.Ply }));
        import.GetChildren().Add(new ExposureJob(StringTable.GetString(-1394741350), ResourceStrings.ThinSupportsImportDescription(), AppHost.Host.GetLicenseService(), SettingTier.Import, new List<ModelMesh>() { ModelMesh.MaterialiseMagicsThinSupports }));
        general.GetChildren().Add(import);

        // export gets an empty ModelMesh list, so the node itself carries no mesh entries; each of
        // its four children carries exactly one format.
        ExposureJob export = new ExposureJob(StringTable.GetString(-1394854385), ResourceStrings.ExportSettingsDescription(), AppHost.Host.GetLicenseService(), SettingTier.Export, new List<ModelMesh>());
        export.GetChildren().Add(new ExposureJob(StringTable.GetString(-1394741408), StringTable.GetString(-1394741424), AppHost.Host.GetLicenseService(), SettingTier.Export, new List<ModelMesh>() { ModelMesh.Stl }));
        export.GetChildren().Add(new ExposureJob(StringTable.GetString(-1394741434), StringTable.GetString(-1394741288), AppHost.Host.GetLicenseService(), SettingTier.Export, new List<ModelMesh>() { ModelMesh.Slc }));
        export.GetChildren().Add(new ExposureJob(StringTable.GetString(-1394741450), StringTable.GetString(-1394741314), AppHost.Host.GetLicenseService(), SettingTier.Export, new List<ModelMesh>() { ModelMesh.Svg }));
        export.GetChildren().Add(new ExposureJob(StringTable.GetString(-1394741466), StringTable.GetString(-1394741356), AppHost.Host.GetLicenseService(), SettingTier.Export, new List<ModelMesh>() { ModelMesh.Ply }));
        general.GetChildren().Add(export);

        general.GetChildren().Add(new ExposureJob(StringTable.GetString(-1394840713), ResourceStrings.SupportSettingsDescription(), AppHost.Host.GetLicenseService(), SettingTier.Support, new List<ModelMesh>() { ModelMesh.Supporting }));
        general.GetChildren().Add(new ExposureJob(StringTable.GetString(-1394842863), ResourceStrings.SlicingSettingsDescription(), AppHost.Host.GetLicenseService(), SettingTier.Slicing, new List<ModelMesh>() { ModelMesh.CPUSlicing, ModelMesh.SliceClipping, ModelMesh.SliceSetup }));
        general.GetChildren().Add(new ExposureJob(StringTable.GetString(-1394853870), ResourceStrings.GraphicsSettingsDescription(), AppHost.Host.GetLicenseService(), SettingTier.Graphics, new List<ModelMesh>() { ModelMesh.Graphics }));
        general.GetChildren().Add(new SystemInfoPanel(AppHost.Host.GetSegmentView()));

        pages.Add(general);

        // machines sits beside general at the top level rather than inside it.
        MachineListPresenter machines = new MachineListPresenter(AppHost.Host.GetPanelController());
        pages.Add(machines);

        // The controller gets the key service, the page list and the requested page and section,
        // and Apply is called once on it after construction.
        ItemSelectionController controller = new ItemSelectionController(AppHost.Host.GetKeyService(), pages, selectedPage, selectedSection);
        controller.Apply();
    }
}

[Flag((byte)1)]
[FlagAttribute2((byte)0)]
sealed class ImageTile : ExportWriterBase
{
    /// <summary>
    /// These fields form one 32-byte header slot: two ints (8 bytes), four floats (16 bytes) and 8
    /// reserved bytes.
    /// </summary>
    public int dataOffset;
	public int dataSize;
	public float scaleX;
	public float scaleY;
	public float offsetX;
	public float offsetY;
	public byte[] reserved;
	/// <summary>
	/// offsetY is passed to the base constructor as well as stored, and the parameter order places
	/// offsetY ahead of offsetX.
	/// </summary>
	public ImageTile(int index, float position, float offsetY, float offsetX, float scaleX, float scaleY) : base(index, position, offsetY, null)
	{
		this.offsetY = offsetY;
		this.offsetX = offsetX;
		this.scaleY = scaleY;
		this.scaleX = scaleX;
	}

    /// <summary>
    /// Despite its name, this reads a header at the current position, then the encoded image it
    /// points to, and leaves the stream just past the header.
    /// </summary>
    public override void WriteHeader(System.IO.Stream stream, ExporterBase exporter)
    {
        FrameRecord record = (FrameRecord)(object)exporter;
        System.IO.BinaryReader br = new System.IO.BinaryReader(stream);

        long start = br.BaseStream.Position;
        int width = record.Width;
        int height = record.Height;
        int levels = record.ColumnCount;

        dataOffset = br.ReadInt32();
        dataSize = br.ReadInt32();
        scaleX = br.ReadSingle();
        scaleY = br.ReadSingle();
        offsetX = br.ReadSingle();
        offsetY = br.ReadSingle();
        reserved = br.ReadBytes(8);

        long streamLength = br.BaseStream.Length;
        // The range check subtracts instead of adding offset and size, so it cannot overflow; for
        // length 1000, offset 900 and size 200, 200 > 100 and the tile is rejected.
        if (dataOffset < 0 || dataSize < 0 || dataOffset > streamLength || dataSize > streamLength - dataOffset)
        {
            throw new System.IO.InvalidDataException("Layer image data lies outside the file.");
        }

        br.BaseStream.Position = dataOffset;
        byte[] imageDataEncoded = br.ReadBytes(dataSize);
        // Splitting by ColumnCount gives the base block first and one further block per extra grey
        // level.
        List<byte[]> blocks = PixelConverter.SplitIntoBlocks(width, height, imageDataEncoded, levels);
        SetData(blocks[0]);
        if (levels > 1)
        {
            SetChunks(blocks.Skip(1).ToList());
        }

        // The image read moved the stream, so it is put back at start + 32, where the next header
        // slot begins.
        br.BaseStream.Position = start + 32;
        // dataSize is recomputed from the blocks now held, replacing the value read from the
        // header.
        dataSize = (int)GetByteCount();
    }

    public override void WriteBody(System.IO.Stream stream, ExporterBase exporter)
    {
        FrameRecord record = (FrameRecord)(object)exporter;

        // The image body is placed wherever the stream currently stands, and that position becomes
        // the offset written into the header.
        dataOffset = (int)stream.Position;
        // Header slots follow 20 bytes past record.DataOffset and are 32 bytes each; with
        // DataOffset 100 and index 3 the slot starts at 100 + 20 + 96 = 216.
        stream.Position = record.DataOffset + 12 + 4 + 4 + (GetIndex() * 32);
        System.IO.BinaryWriter bw = new System.IO.BinaryWriter(stream);
        bw.Write(dataOffset);
        bw.Write(dataSize);
        bw.Write(scaleX);
        bw.Write(scaleY);
        bw.Write(offsetX);
        bw.Write(offsetY);
        // reserved must hold exactly 8 bytes for the slot to stay 32 bytes long.
        bw.Write(reserved);

        // After the header is patched the stream returns to dataOffset, and the base block and
        // then each chunk are written in order.
        stream.Position = dataOffset;
        bw.Write(GetData());
        foreach (byte[] chunk in GetChunks())
        {
            bw.Write(chunk);
        }
    }

    public override byte[] GetSliceImage(ExporterBase exporter)
    {
        FrameRecord record = (FrameRecord)(object)exporter;

        if (record.ColumnCount == 1)
        {
            return PixelConverter.ExpandBitRuns(record.Width, record.Height, GetData(), 1);
        }

        byte[] pixels = new byte[record.Width * record.Height];
        // Each block that covers a pixel adds step to it; with ColumnCount 4, step is 64.
        byte step = (byte)(256 / record.ColumnCount);

        byte[] mask = PixelConverter.ExpandBitRuns(record.Width, record.Height, GetData(), 1);
        for (int i = 0; i < mask.Length; i++)
        {
            if (mask[i] > 0) pixels[i] += step;
        }

        for (int j = 0; j < record.ColumnCount - 1; j++)
        {
            // The last chunk adds one less, so with ColumnCount 4 a pixel covered by every block
            // ends at 64 + 64 + 64 + 63 = 255 instead of wrapping at 256.
            if (j == record.ColumnCount - 2)
            {
                step -= 1;
            }
            mask = PixelConverter.ExpandBitRuns(record.Width, record.Height, GetChunks()[j], 1);
            for (int k = 0; k < mask.Length; k++)
            {
                // Against the thresholds StoreImage uses, a source pixel of 100 passes 1 and 67
                // but not 131, so it comes back as 64 + 64 = 128.
                if (mask[k] > 0) pixels[k] += step;
            }
        }
        return pixels;
    }

    public override void StoreImage(byte[] pixels, ExporterBase exporter)
    {
        FrameRecord record = (FrameRecord)(object)exporter;

        byte threshold = (byte)1;

        // Tiles whose index is below ExposureBias take ExposureLevel and the rest take
        // ExposureStart; with ExposureBias 5, tiles 0 to 4 use ExposureLevel.
        if (GetIndex() < record.ExposureBias)
        {
            offsetX = record.ExposureLevel;
        }
        else
        {
            offsetX = record.ExposureStart;
        }

        scaleY = record.MoveSpeed;
        scaleX = record.MoveStartX;
        offsetY = record.RowHeight;
        reserved = new byte[8];
        // The base block uses threshold 1, so it records every pixel with a nonzero value.
        SetData(PixelConverter.EncodeBitRuns(pixels, threshold));
        if (record.ColumnCount > 1)
        {
            int seg = 256 / record.ColumnCount;
            for (int h = 1; h < record.ColumnCount; h++)
            {
                // Chunk thresholds sit 3 above each segment boundary; with ColumnCount 4, seg is
                // 64 and the thresholds are 67, 131 and 195.
                int level = (h * seg) + 3;
                byte[] chunk = PixelConverter.EncodeBitRuns(pixels, (byte)level);
                GetChunks().Add(chunk);
            }
        }
        // dataSize is taken only after all chunks have been added, so it covers the base block and
        // every chunk.
        dataSize = (int)GetByteCount();
    }
}

[Flag((byte)1)]
[FlagAttribute2((byte)0)]
sealed class ContourSet
{
    /// <summary>
    /// Each Edge2 is a segment with two endpoints, first and second, which the distance and merge
    /// methods compare.
    /// </summary>
    public System.Collections.Generic.List<Edge2> loops;

    public ContourSet()
    {
        loops = new System.Collections.Generic.List<Edge2>();
    }

    /// <summary>
    /// Compares all four endpoint pairings for every pair of segments across the two sets; if
    /// either set is empty it returns float.MaxValue.
    /// </summary>
    public float MinDistanceTo(ContourSet other)
	{
		float best = float.MaxValue;
		foreach (Edge2 l1 in other.loops)
		{
			foreach (Edge2 l2 in loops)
			{
                Vector33 diff = l1.first - l2.first;
                float d11 = diff.Length();
                if (d11 < best) best = d11;

                diff = l1.first - l2.second;
                float d12 = diff.Length();
                if (d12 < best) best = d12;

                diff = l1.second - l2.first;
                float d21 = diff.Length();
                if (d21 < best) best = d21;

                diff = l1.second - l2.second;
                float d22 = diff.Length();
                if (d22 < best) best = d22;

            }
		}
		return best;
	}

	/// <summary>
	/// Finds the closest endpoint pair the same way MinDistanceTo does, then adds a bridging
	/// segment from the other set's endpoint to this set's endpoint.
	/// </summary>
	public void MergeWith(ContourSet other)
	{
		float best = float.MaxValue;

        Vector33 from = Vector33.Empty2;
        Vector33 to = Vector33.Empty2;
        foreach (Edge2 l10 in other.loops)
		{
			foreach (Edge2 l20 in loops)
			{
                Vector33 diff = l10.first - l20.first;
                float d11 = diff.Length();
                // The strict comparison keeps the first pair found when distances tie.
                if (d11 < best)
				{
					best = d11;
					from = l10.first;
					to = l20.first;
				}

                diff = l10.first - l20.second;
                float d12 = diff.Length();
                if (d12 < best)
				{
					best = d12;
					from = l10.first;
					to = l20.second;
				}

                diff = l10.second - l20.first;
                float d21 = diff.Length();
                if (d21 < best)
				{
					best = d21;
					from = l10.second;
					to = l20.first;
				}

                diff = l10.second - l20.second;
                float d22 = diff.Length();
                if (d22 < best)
				{
					best = d22;
					from = l10.second;
					to = l20.second;
				}
            }
		}

		// If either set is empty, no pair is compared and the bridge is built from two
		// Vector33.Empty2 values.
		loops.Add(new Edge2(from, to));
		// other's segments are appended after the bridge, and other itself is not cleared.
		loops.AddRange(other.loops);
	}
}

internal static partial class AssemblyResolver
{
    static readonly System.Reflection.Assembly resourceAssembly;
    static volatile System.Collections.Generic.Dictionary<string, AssemblyEntry> entries;
    /// <summary>
    /// resolving is per thread, so a lookup raised while this thread is already resolving returns
    /// null instead of recursing.
    /// </summary>
    [System.ThreadStatic]
    static bool resolving;

    static AssemblyResolver()
    {
        resourceAssembly = typeof(AssemblyResolver).Assembly;
    }

    internal static void Register()
    {
        // The handler is active only after Register has been called.
        System.AppDomain.CurrentDomain.ResourceResolve += OnResourceResolve;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static System.Reflection.Assembly OnResourceResolve(object sender, System.ResolveEventArgs e)
    {
        // Requests coming from any other assembly are left to other handlers.
        if (e.RequestingAssembly != resourceAssembly) return null;

        if (resolving) return null;

        return Resolve(e.Name);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static System.Reflection.Assembly Resolve(string name)
    {
        resolving = true;
        try
        {
            EnsureEntries();
            // For ResourceResolve, e.Name is a resource name, so the map keys are resource names;
            // a name not in the map yields null.
            if (!entries.TryGetValue(name, out AssemblyEntry entry)) return null;
            return entry.Load();
        }
        finally { resolving = false; }
    }

    static void EnsureEntries()
    {
        // The double null check under the lock means the map is built once, and readers use the
        // volatile field without locking.
        if (entries == null)
        {
            System.Reflection.Assembly lockObject = resourceAssembly;
            System.Threading.Monitor.Enter(lockObject);
            try
            {
                if (entries == null)
                {

                    string data = StringTable.GetString(-1394701604 );
                    // Groups are separated by ':' and fields within a group by '|'; the first
                    // field names the assembly and each remaining field is a key for it.
                    string[] groups = data.Split(':');
                    System.Collections.Generic.Dictionary<string, AssemblyEntry> map = new System.Collections.Generic.Dictionary<string, AssemblyEntry>(79, System.StringComparer.Ordinal);
                    for (int i = 0; i < groups.Length; i++)
                    {
                        string group = groups[i];
                        string[] parts = group.Split('|');
                        AssemblyEntry entry = new AssemblyEntry(parts[0]);
                        for (int j = 1, count = parts.Length; j != count; j++)
                        {
                            string key = parts[j];
                            // Add throws if the same key appears twice, and that aborts building
                            // the map.
                            map.Add(key, entry);
                        }
                    }
                    entries = map;
                }
            }
            finally { System.Threading.Monitor.Exit(lockObject); }
        }
    }

    sealed partial class AssemblyEntry
    {
        readonly string assemblyName;
        volatile System.Reflection.Assembly assembly;

        internal AssemblyEntry(string name)
        {
            assemblyName = name;
        }

        internal System.Reflection.Assembly Load()
        {
            // Two threads can both see null and load at once; each then returns an assembly, and
            // the field keeps the last one written.
            if (assembly == null) assembly = LoadAssembly(assemblyName);
            return assembly;
        }

        static System.Reflection.Assembly LoadAssembly(string name)
        {
            // AssemblyLoader.TryLoad is tried first, and the standard Assembly.Load by name is
            // used only when it returns null.
            System.Reflection.Assembly loaded = AssemblyLoader.TryLoad(name);
            if (loaded != null) return loaded;

            return System.Reflection.Assembly.Load(name);
        }
    }
}
