/*
 * Turns a sliced model into one raster image per layer for export and shows chosen layers as
 * textured tiles in the view, alongside a small SamplePathPainter scene and a Cluster record.
 * ExporterBase gets its pixel grid and anti-aliasing level from the machine and print profile, or
 * after Load from the first layer's own metrics. BuildLayers renders every layer, in parallel when
 * allowed, stamps solid entries into each image and adds timings to shared counters. Initialize
 * draws the tile for the current lower slice, any pinned tiles, islands and large areas, refilling
 * one shared BGRA buffer through FillPixelBuffer from GetSliceImage. PrepareLayer pins or unpins a
 * layer's tile, and WriteHeader, Finish, CreateEncoder, FindTile and IsEmptyLayer select, deselect
 * and query tiles by tag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using SkiaSharp;
using MiteZa;
using MiteZa.fsettings;

internal sealed class SamplePathPainter : SceneBase
{
    public SamplePathPainter(int reso) : base(reso)
    {
    }

    /// <summary>
    /// The four triangles fan out from the corners and together fill the outline (0,0), (0.8,0),
    /// (0.8,0.3), (0.3,0.6), (0.3,1), (0,1) in the text colour.
    /// </summary>
    protected override void DrawScene()
    {
        DrawPolygon(new[] { new SKPoint(0,0), new SKPoint(0.8f,0f), new SKPoint(0.8f,0.3f) }, RenderDefaults.GetTextColor(), true, "");
        DrawPolygon(new[] { new SKPoint(0,0), new SKPoint(0.8f,0.3f), new SKPoint(0.3f,0.6f) }, RenderDefaults.GetTextColor(), true, "");
        DrawPolygon(new[] { new SKPoint(0,0), new SKPoint(0.3f,0.6f), new SKPoint(0,1f) }, RenderDefaults.GetTextColor(), true, "");
        DrawPolygon(new[] { new SKPoint(0,1f), new SKPoint(0.3f,0.6f), new SKPoint(0.3f,1) }, RenderDefaults.GetTextColor(), true, "");

        // These three red strokes of width 2 trace the right-hand edges of that outline, from
        // (0.8,0) down to (0.3,1).
        DrawLine(0.8f, 0, 0.8f, 0.3f, SKColors.Red, 2);
        DrawLine(0.3f, 0.6f, 0.8f, 0.3f, SKColors.Red, 2);
        DrawLine(0.3f, 0.6f, 0.3f, 1f, SKColors.Red, 2);
    }
}

/// <summary>
/// A region of coplanar faces found by auto-orientation: its total area, the face it grew from and
/// its normal.
/// </summary>
internal sealed class Cluster
{
    public float Area;
    public int Seed = -1;
    public Vector33 Normal;
}

internal abstract class ExporterBase : Annotation
{
    /// <summary>
    /// Pixel grid of one layer image, which the constructor, Load or InitializeCanvas set; pixel
    /// size, DPI, buffer size and coordinate flips all read it.
    /// </summary>
    private PageMetrics canvasSize;

    /// <summary>
    /// Tiles pinned through PrepareLayer, one per level, which Initialize draws at their own layer
    /// height.
    /// </summary>
    private List<TileShape> sliceTiles = new List<TileShape>();

    /// <summary>
    /// Tile that follows Workspace.lowerSliceIndex; Initialize creates, refreshes or disposes it.
    /// </summary>
    private TileShape activeTile;

    /// <summary>
    /// Scratch BGRA buffer of width*height*4 bytes, allocated once and refilled for each tile built
    /// or updated.
    /// </summary>
    private byte[] pixelBuffer;

    private AntiAliasLevel antiAliasing;

    /// <summary>
    /// The four time counters add up milliseconds over all layers through Interlocked.Add, since
    /// BuildLayers may run layers on several threads at once.
    /// </summary>
    [Browsable(false)]
    public long SliceTimeMs;

    [Browsable(false)]
    public long WriteTimeMs;

    [Browsable(false)]
    public long CleanupTimeMs;

    [Browsable(false)]
    public long MemoryCleanTimeMs;

    public ExporterBase(Machine machine, PrintProfile profile, string strPath) : base(machine, strPath)
    {
        SetCanvasSize(new PageMetrics(machine.PixelsX, machine.PixelsY));
        // Maps the profile's sample count to a level: eight to Level256, four to Level16, two to
        // Level4, anything else to None.
        if (profile.AntiAliasing == AntiAliasing.eight)
        {
            SetAntiAliasing(AntiAliasLevel.Level256);
        }
        else if (profile.AntiAliasing == AntiAliasing.four)
        {
            SetAntiAliasing(AntiAliasLevel.Level16);
        }
        else  if (profile.AntiAliasing == AntiAliasing.two)
        {
            SetAntiAliasing(AntiAliasLevel.Level4);
        }
        else
        {
            SetAntiAliasing(AntiAliasLevel.None);
        }
    }

    public ExporterBase(string strPath) : base(strPath)
    {
    }

    public PageMetrics GetCanvasSize()
    {
        ExporterBase vValue = this;

        return vValue.canvasSize;
    }

    public void SetCanvasSize(PageMetrics A_0)
    {
        canvasSize = A_0;
    }

    public AntiAliasLevel GetAntiAliasing()
    {
        ExporterBase vValue = this;

        return vValue.antiAliasing;
    }

    public void SetAntiAliasing(AntiAliasLevel A_0)
    {
        antiAliasing = A_0;
    }

    /// <summary>
    /// Millimetres per pixel on each axis, dimensions over pixel count; for example 120 mm over
    /// 2560 pixels gives 0.046875.
    /// </summary>
    public Vector2 GetPixelSize()
    {
        Vector2 vFlowRate =
            new Vector2(
                GetDimensions().X/GetCanvasSize().Width,
                GetDimensions().Y/GetCanvasSize().Height);

        return vFlowRate;
    }

    public Vector2 GetPixelSizeMicrons()//in micross
    {
        // Scales the millimetre size to microns, so 0.046875 mm becomes 46.875.
        float volumeFlowRate = 1000;

        return volumeFlowRate * GetPixelSize();
    }

    public Vector2 GetDotsPerInch()
    {
        // 0.03937008 is 1/25.4, turning millimetres into inches; 120 mm is about 4.724 in, so 2560
        // pixels give about 541.9 DPI.
        float z = GetDimensions().X * 0.03937008f;
        float y = GetDimensions().Y * 0.03937008f;

        return new Vector2(GetCanvasSize().Width/z, GetCanvasSize().Height/y);
    }

    public override void BuildLayers(List<LayerInfo> entries, List<ToolChange> toolChanges, bool isFinalizeLayer, Func<bool> cancel)
    {
        // Runs layers in parallel unless this is a finalizing pass on an exporter that is not
        // ready, or the app settings turn multithreaded slicing off.
        bool isParallel = true;

        if (isFinalizeLayer)
        {
            if (!GetIsReady())
            {
                isParallel = false;
            }
        }

        if (!Workspace.GetAppSettings().CPUSlicingMultiThreaded)
        {
            isParallel = false;
        }

        // The body runs once for each layer index from 0 to the layer count, possibly
        // concurrently, so it only touches shared state through the Interlocked counters and
        // per-layer objects.
        ParallelRunner.Run(isParallel, true, ResourceStrings.GetSlicingText(), cancel, 0, GetLayers().Count, (slice_index, state) =>
        {
            ExportWriterBase vPart = (ExportWriterBase)(object)GetLayers()[slice_index];

            //render droplets
            List<SolidBase> vDroplets = entries.Cast<SolidBase>().Where(r => r.Enabled).ToList();
            // If any entry is disabled, the enabled list is emptied, so Build receives either
            // every entry or none; the disabled case is then handled by stamping all entries
            // below.
            List<SolidBase> vDropletsAll = entries.Cast<SolidBase>().ToList();

            if (vDropletsAll.Count > vDroplets.Count)
            {
                vDroplets.Clear();
            }

            Stopwatch vSyncWatch = new Stopwatch();
            vSyncWatch.Start();
            // Only the Build call is timed here; its time goes into SliceTimeMs.
            IRasterEncoder vEncoder = vPart.Build(this, GetAntiAliasing(), vDroplets);
            vSyncWatch.Stop();
            Interlocked.Add(ref SliceTimeMs, vSyncWatch.ElapsedMilliseconds);

            if (vEncoder.IsSyncedFromPart())//synced from part
            {
                // When the encoder is synced from the part, its pixels are stored directly and, if
                // entries were held back, every entry is then written into the stored slice image
                // and stored again.
                vPart.SetData(vEncoder.GetPixels());

                //add other droplets
                if (vDropletsAll.Count > vDroplets.Count)
                {
                    byte[] vBufferToAddTo = vPart.GetSliceImage(this);
                    foreach (SolidBase vDroplet in vDropletsAll)
                    {
                        vDroplet.WriteBlock(vBufferToAddTo, vPart.GetIndex() + 1);
                    }
                    vPart.StoreImage(vBufferToAddTo, this);
                }
            }
            else//not synced from part or not everything present
            {
                // Otherwise the encoder's pixels are taken as the base and each SolidBase entry is
                // written in before the buffer is stored; only the StoreImage call counts towards
                // WriteTimeMs.
                byte[] vBufferToAddTo = vEncoder.GetPixels();
                foreach (var o in entries)
                {
                    if (o is SolidBase droplet)
                    {
                        // This branch passes the 1-based position slice_index + 1, as the synced
                        // branch does with vPart.GetIndex() + 1 (Load sets the index 0-based).
                        droplet.WriteBlock(vBufferToAddTo, slice_index + 1);
                    }
                }
                vSyncWatch.Restart();
                vPart.StoreImage(vBufferToAddTo, this);
                vSyncWatch.Stop();
                Interlocked.Add(ref WriteTimeMs, vSyncWatch.ElapsedMilliseconds);
            }

            foreach (ToolChange vPixProc in toolChanges)
            {
                // Every tool change sees each layer together with its index and the total layer
                // count.
                vPixProc.CollectMatch(vPart, slice_index, GetLayers().Count);
            }

            // A finalizing pass reports the layer and disposes its part straight away, so later
            // code must not use this layer's part again.
            if (isFinalizeLayer)
            {
                vSyncWatch.Restart();
                ReportLayer(slice_index);
                vPart.Dispose();//throw away part in this layer
                vSyncWatch.Stop();
                Interlocked.Add(ref CleanupTimeMs, vSyncWatch.ElapsedMilliseconds);
            }

            // Forces a collection on every 10th layer (0, 10, 20 ...) when cleanup is Aggressive
            // and every 50th under Default; any other setting never collects here.
            if ((Workspace.GetAppSettings().SliceMemoryCleanUp == MiteZa.fsettings.SliceMemoryCleanUp.Aggressive &&
                 slice_index % 10 == 0) ||
                (Workspace.GetAppSettings().SliceMemoryCleanUp == MiteZa.fsettings.SliceMemoryCleanUp.Default && slice_index%50 == 0))
            {
                vSyncWatch.Restart();
                GarbageCollection.CollectGarbage();
                vSyncWatch.Stop();
                Interlocked.Add(ref MemoryCleanTimeMs, vSyncWatch.ElapsedMilliseconds);
            }
        });
    }

    public override void Load(Func<bool> cancel)
    {
        base.Load(cancel);

        if (GetLayers().Count > 0)
        {
            // The first layer supplies both the physical dimensions (Item1) and the pixel grid
            // (Item2) for the whole stack.
            Tuple<Vector2, PageMetrics> vTupleSetDist = ((ExportWriterBase)(object)GetLayers()[0]).GetCanvasMetrics(this);
            SetCanvasSize(vTupleSetDist.Item2);
            SetDimensions(vTupleSetDist.Item1);
            // Natural ordering sorts labels such as layer2 before layer10, so the index given
            // below follows the numeric order in the labels.
            SetLayers(GetLayers().OrderBy(vPart=>vPart.GetLabel(), new NaturalOrderComparer<string>(true)).ToList());
            for (int i = 0; i < GetLayers().Count; i++)
            {
                // Each layer gets the profile thickness as its extent and its centre height as
                // origin; with 0.05 mm, layer 0 sits at 0.025 and layer 3 at 0.175. Version is
                // 1-based and index 0-based.
                float laserFocusScaleMultiplier = Workspace.GetPrintProfile().GetLayerThicknessMm();

                GetLayers()[i].SetExtent(laserFocusScaleMultiplier);
                GetLayers()[i].SetOrigin(0.5f * laserFocusScaleMultiplier + i * laserFocusScaleMultiplier);
                GetLayers()[i].SetVersion(i + 1);
                GetLayers()[i].SetIndex(i);
            }
        }
    }

    /// <summary>
    /// Sets millimetre dimensions, pixel grid and layer count in one step for exporters that know
    /// them up front.
    /// </summary>
    protected void InitializeCanvas(float widthMm, float heightMm, int widthPixels, int heightPixels, int layerCount)
    {
        SetDimensions(new Vector2(widthMm, heightMm));
        SetCanvasSize(new PageMetrics(widthPixels, heightPixels));
        LayerCount = layerCount;
    }

    public override void Initialize()
    {
        if (!GetIsActive())
        {
            return;
        }

        // The live slice tile is handled only while slice view is on with a non-negative lower
        // index; past the last layer it is disposed and cleared.
        if (Workspace.isSliceActive && Workspace.lowerSliceIndex >= 0)
        {
            if (Workspace.lowerSliceIndex < LayerCount)
            {
                // A newly made tile already has the current level and colour, so the refresh test
                // below skips it in the same call.
                if (GetActiveTile() == null && FillPixelBuffer(Workspace.lowerSliceIndex))
                {
                    SetActiveTile(new TileShape(GetCanvasSize().Width, GetCanvasSize().Height, GetPixelBuffer(), Workspace.lowerSliceIndex, BackgroundColor));
                }

                // A tile left from another level, or from another background colour, is refilled
                // in place; if that layer has no image the old content stays.
                if (GetActiveTile() != null && (GetActiveTile().Level != Workspace.lowerSliceIndex || GetActiveTile().Color != BackgroundColor))
                {
                    if (FillPixelBuffer(Workspace.lowerSliceIndex))//if the slice image doesn't exist, leave it alone
                    {
                        GetActiveTile().UpdateData(GetPixelBuffer(), Workspace.lowerSliceIndex, BackgroundColor);
                        if (GetActiveTile().IsSelected())
                        {
                            MessageBus.GetInstance().Publish(new BatchChangedArgs());
                        }
                    }
                }

                // The live tile and its islands and large areas are drawn at
                // Workspace.sliceLowerBound rather than at a layer's centre height.
                GetActiveTile()?.Draw(Workspace.sliceLowerBound, FlipX, FlipY, GetDimensions().X, GetDimensions().Y, GetIsCancelled());
                if (device != null)
                {
                    if (device.ShowIslands)
                    {
                        foreach (var i1 in device.GetIslands().Where(vJoint => vJoint.GetIndex() == Workspace.lowerSliceIndex)) 
                        {
                            i1.Draw(GetDimensions().
                                X, GetDimensions().
                                Y, GetCanvasSize().Width, 
                                GetCanvasSize().Height, 
                                Workspace.sliceLowerBound, FlipY, FlipX);
                        }
                    }
                    if (device.ShowLargeAreas)
                    {
                        foreach (var i2 in device.GetLargeAreas().Where(vJoint => vJoint.GetIndex() == Workspace.lowerSliceIndex)) 
                        {
                            i2.Draw(GetDimensions().
                                X, GetDimensions().
                                Y, GetCanvasSize().Width, 
                                GetCanvasSize().Height, 
                                Workspace.sliceLowerBound, FlipY, FlipX);
                        }
                    }
                }
            }
            else
            {
                GetActiveTile()?.Dispose();
                SetActiveTile(null);
            }
        }

        foreach (TileShape vCAS in GetSliceTiles())
        {
            // Pinned tiles are drawn at their layer's centre height, thickness*(level+0.5); level
            // 4 at 0.05 mm lands at 0.225.
            float posX = Workspace.GetPrintProfile().GetLayerThicknessMm()*(vCAS.Level + 0.5f);
            vCAS.Draw(posX, FlipX, FlipY, GetDimensions().X, GetDimensions().Y, GetIsCancelled());
        }

        // In global and global_overhang display modes the islands and large areas of all layers
        // are not drawn, only those of the live slice above.
        if (Workspace.DefaultDisplayKind != GumballMode.global && Workspace.DefaultDisplayKind != GumballMode.global_overhang)
        {
            if (device != null)
            {
                if (device.ShowIslands)
                {
                    foreach (var i in device.GetIslands())
                    {
                        float x = Workspace.GetPrintProfile().GetLayerThicknessMm()*(i.GetIndex() + 0.5f);
                        i.Draw(GetDimensions().X, GetDimensions().Y, GetCanvasSize().Width, GetCanvasSize().Height, x, FlipY, FlipX);
                    }
                }

                if (device.ShowLargeAreas)
                {
                    foreach (var i in device.GetLargeAreas())
                    {
                        float y = Workspace.GetPrintProfile().GetLayerThicknessMm()*(i.GetIndex() + 0.5f);
                        i.Draw(GetDimensions().X, GetDimensions().Y, GetCanvasSize().Width, GetCanvasSize().Height, y, FlipY, FlipX);
                    }
                }
            }
        }

        if (GetIsCancelled())
        {
            AppHost.GetClock().Disable(Capability.Blend);
        }
    }

    private List<TileShape> GetSliceTiles()
    {
        ExporterBase vValue = this;

        return vValue.sliceTiles;
    }

    private void SetSliceTiles(List<TileShape> A_0)
    {
        sliceTiles = A_0;
    }

    private TileShape GetActiveTile()
    {
        ExporterBase vValue = this;

        return vValue.activeTile;
    }

    private void SetActiveTile(TileShape A_0)
    {
        activeTile = A_0;
    }

    private byte[] GetPixelBuffer()
    {
        ExporterBase vValue = this;

        return vValue.pixelBuffer;
    }

    private void SetPixelBuffer(byte[] A_0)
    {
        pixelBuffer = A_0;
    }

    /// <summary>
    /// Converts the layer's one-byte-per-pixel image into the shared BGRA buffer; returns false,
    /// leaving the buffer untouched, when no layer has that index.
    /// </summary>
    private bool FillPixelBuffer(int sliceIndex)
    {
        if (GetPixelBuffer() == null)
        {
            SetPixelBuffer(new byte[GetCanvasSize().Width*GetCanvasSize().Height*4]);
        }

        byte[] vBufferAux = GetSliceImage(sliceIndex);
        if (vBufferAux == null)
        {
            return false;
        }

        int p, i;
        for (i = 0; i < vBufferAux.Length; i++)
        {
            byte intensity = vBufferAux[i];
            p = i*4;
            // On a white background each pixel is grey at its own intensity; on any other colour
            // every pixel takes that colour, so only alpha carries the shape. Intensity 128 on
            // white gives (128,128,128,255) in B,G,R,A.
            if (this.BackgroundColor.Equals(SKColors.White))
            {
                GetPixelBuffer()[p] = intensity;
                GetPixelBuffer()[p + 1] = intensity;
                GetPixelBuffer()[p + 2] = intensity;
            }
            else
            {
                GetPixelBuffer()[p] = this.BackgroundColor.Blue;
                GetPixelBuffer()[p + 1] = this.BackgroundColor.Green;
                GetPixelBuffer()[p + 2] = this.BackgroundColor.Red;
            }

            // Zero intensity becomes fully transparent and any other value fully opaque, so
            // anti-aliased edges show no partial alpha.
            if (intensity == 0)
            {
                GetPixelBuffer()[p + 3] = 0;//100% transparent
            }
            else
            {
                GetPixelBuffer()[p + 3] = 255;//100% not transparent
            }
        }

        return true;
    }

    public byte[] GetSliceImage(int forSliceNoAA)
    {
        // Looks up the layer by its stored index rather than its position in the list, returning
        // null when none matches.
        ExportWriterBase vPartToDraw = (ExportWriterBase)(object)GetLayers().FirstOrDefault(vPart => vPart.GetIndex() == forSliceNoAA);
        if (vPartToDraw == null)
        {
            return null;
        }

        return vPartToDraw.GetSliceImage(this);
    }

    /// <summary>
    /// Searches the live tile first, then pinned tiles in list order, returning the first one
    /// carrying the tag or null.
    /// </summary>
    private TileShape FindTile(uint CASId)
    {
        TileShape vCASToReturn;

        if (GetActiveTile() != null && GetActiveTile().HasTag(CASId))
        {
            return GetActiveTile();
        }

        foreach (TileShape vCAS in GetSliceTiles())
        {
            if (!vCAS.HasTag(CASId))
            {
                continue;
            }
            vCASToReturn = vCAS;

            return vCASToReturn;
        }

        return null;
    }

    public override SliceInfo CreateEncoder()
    {
        TileShape vCASToReturn;

        // The live tile wins when selected; otherwise the first selected pinned tile is used, and
        // null comes back when nothing is selected.
        if (this.GetActiveTile() != null && this.GetActiveTile().IsSelected())
        {
            return this.GetActiveTile().ComputeStats(GetSliceImage(this.GetActiveTile().Level), this.GetDimensions().X, this.GetDimensions().Y);
        }

        foreach (TileShape vCAS in this.GetSliceTiles())
        {
            if (!vCAS.IsSelected())
            {
                continue;
            }
            vCASToReturn = vCAS;

            return vCASToReturn.ComputeStats(this.GetSliceImage(vCASToReturn.Level), this.GetDimensions().X, this.GetDimensions().Y);
        }

        return null;
    }

    /// <summary>
    /// A non-zero tag selects the live tile and every pinned tile carrying it, not just the first;
    /// a zero tag selects all tiles. Either way a BatchChangedArgs is published.
    /// </summary>
    public override void WriteHeader(uint CASId)
    {
        TileShape vCASToReturn;

        this.SetIsLoaded(true);
        if (CASId != 0)
        {
            if (this.GetActiveTile() != null && this.GetActiveTile().HasTag(CASId))
            {
                this.GetActiveTile().Select();
            }

            foreach (TileShape vCAS in this.GetSliceTiles())
            {
                if (!vCAS.HasTag(CASId))
                {
                    continue;
                }
                vCASToReturn = vCAS;

                vCASToReturn.Select();
            }
        }
        else
        {
            if (this.GetActiveTile() != null)
            {
                this.GetActiveTile().Select();
            }

            foreach (TileShape vCAS in this.GetSliceTiles())
            {
                vCAS.Select();
            }
        }

        MessageBus.GetInstance().Publish(new BatchChangedArgs());
    }

    /// <summary>
    /// Returns true when the live tile or any pinned tile carries the tag, and false otherwise.
    /// </summary>
    public override bool IsEmptyLayer(uint CASId)
    {
        bool vBoolToReturn;

        ExporterBase vValue = this;

        if (vValue.GetActiveTile() != null && vValue.GetActiveTile().HasTag(CASId))
        {
            return true;
        }

        foreach (TileShape vCAS in vValue.GetSliceTiles())
        {
            if (!vCAS.HasTag(CASId))
            {
                continue;
            }
            vBoolToReturn = true;

            return vBoolToReturn;
        }

        return false;
    }

    /// <summary>
    /// Acts as a toggle: an existing pinned tile at that level is disposed and removed without
    /// publishing, otherwise a new one is built.
    /// </summary>
    public override void PrepareLayer(int aaId)
    {
        TileShape vCASToReturn;

        //If it already exists, remove it
        vCASToReturn = this.GetSliceTiles().FirstOrDefault(vCAS => vCAS.Level == aaId);
        if (vCASToReturn != null)
        {
            vCASToReturn.Dispose();
            this.GetSliceTiles().Remove(vCASToReturn);
        }
        else
        {
            if (!FillPixelBuffer(aaId))
            {
                return;
            }
            TileShape vCAS = new TileShape(this.GetCanvasSize().Width, this.GetCanvasSize().Height, this.GetPixelBuffer(), aaId, this.BackgroundColor);

            // Finish deselects every tile first, so after WriteHeader the new tile is the one
            // selected.
            this.Finish();

            this.GetSliceTiles().Add(vCAS);
            this.WriteHeader(vCAS.GetTag());

            MessageBus.GetInstance().Publish(new BatchChangedArgs());
        }
    }

    /// <summary>
    /// Clears the loaded flag that WriteHeader sets and deselects the live tile and every pinned
    /// tile.
    /// </summary>
    public override void Finish()
    {
        this.SetIsLoaded(false);

        this.GetActiveTile()?.Deselect();
        foreach (TileShape vCAS in this.GetSliceTiles())
        {
            vCAS.Deselect();
        }
    }

    public override void EncodeLayerImage(uint casId, Vector2 aPosMicrons)
    {
        //Get Cas in draw operation
        TileShape vCASInDraw = this.FindTile(casId);

        if (vCASInDraw == null)
        {
            return;
        }

        // Shifts the position from centre-origin to corner-origin by adding half the dimension,
        // then divides by the per-pixel size; X 0 on a 120 mm, 2560-pixel axis gives 60/0.046875 =
        // 1280.
        Vector2 vResolutionPixelsPerMicron =
            this.GetPixelSize();
        float posX = (float)(aPosMicrons.X - (-this.GetDimensions().X)/2.0f)/vResolutionPixelsPerMicron.X;
        float posY = (float)(aPosMicrons.Y - (-this.GetDimensions().Y)/2.0f)/vResolutionPixelsPerMicron.Y;
        int xPixels = (int)posX;
        int yPixels = (int)posY;
        // FlipX mirrors the column, so 1280 becomes 2560-1-1280 = 1279; rows are mirrored when
        // FlipY is off, matching image rows that run top-down.
        if (this.FlipX)
        {
            xPixels = this.GetCanvasSize().Width - 1 - xPixels;
        }
        if (!this.FlipY)
        {
            yPixels = this.GetCanvasSize().Height - 1 - yPixels;
        }
        int sizeX = this.GetCanvasSize().Width;
        byte[] vBuffer = this.GetSliceImage(vCASInDraw.Level);
        if (vBuffer != null)
        {
            int sizeY = vBuffer.Length;
        }
    }

    /// <summary>
    /// Disposes the live tile and each pinned tile, then the exporter itself; the pinned list keeps
    /// its disposed entries.
    /// </summary>
    public void DisposeLayers()
    {
        this.GetActiveTile()?.Dispose();
        foreach (TileShape vCAS in this.GetSliceTiles())
        {
            vCAS.Dispose();
        }

        Dispose();
    }
}
