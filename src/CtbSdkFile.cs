using System.Collections.Generic;
using CtbSdkInterop;
using MiteZa.fsettings;
using SkiaSharp;

/// <summary>
/// CTB print file written and read through the CTB SDK (CtbSdkInterop): the SDK writer takes the
/// header and then each layer's settings and pixel runs (LayerSettings), the reader gives them
/// back. Bottom layers (below bottomLayerCount) take the bottom lift, drop and rest values.
/// </summary>
internal sealed class CtbSdkFile : FileExporter
{
    public float acwg, acwh, acwi, acws, acwt, acwu, acwv, acwz, acxa, acxb;

    public float acwe, acwf, acwq, acwr, acww, acwx, acwy, pks, pkt, pkr;

    public int bottomLayerCount;

    public uint acxe, resolutionY;

    private float layerHeight;

    private CtbReader reader;

    private CtbWriter writer;

    public CtbSdkFile(string path) : base(path)
    {
        SetIsReady(false);
    }

    public CtbSdkFile(string path, Machine machine, PrintProfile profile, SKBitmap preview, int layerCount, float layerHeight) : base(machine, profile, path)
    {
        SetIsReady(false);
        LayerCount = layerCount;
        this.layerHeight = profile.LayerThickness / 1000f;
        bottomLayerCount = profile.ExposureNrOfBottomLayers;
        acxe = (uint)machine.PixelsX;
        resolutionY = (uint)machine.PixelsY;
        acwg = profile.ZLiftDistance;
        acws = profile.ZLiftDistanceFast;
        acwu = profile.ZLiftDistanceRetractFast;
        acwh = profile.ZLiftSpeed;
        acwt = profile.ZLiftSpeedFast;
        acwi = profile.ZLiftSpeedRetract;
        acwv = profile.ZLiftSpeedRetractFast;
        acwz = profile.RestTimeBeforeLift / 1000f;
        acxb = profile.RestTimeAfterLift / 1000f;
        acxa = profile.ExposureOffTimeBetweenLayers / 1000f;
        acwe = profile.ZLiftDistanceBottom;
        acwq = profile.ZLiftDistanceFastBottom;
        acwy = profile.ZLiftDistanceRetractFastBottom;
        acwf = profile.ZLiftSpeedBottom;
        acwr = profile.ZLiftSpeedFastBottom;
        acww = profile.ZLiftSpeedRetractBottom;
        acwx = profile.ZLiftSpeedRetractFastBottom;
        pks = profile.RestTimeBeforeLiftBottom / 1000f;
        pkt = profile.RestTimeAfterLiftBottom / 1000f;
        pkr = profile.ExposureOffTimeBetweenLayersBottom / 1000f;
    }

    public CtbReader pnt()
    {
        return reader;
    }

    public CtbWriter GetWriter()
    {
        return writer;
    }

    public override string GetFormatName()
    {
        return FilePath;
    }

    public override void EncodeLayers(List<LayerItem> layerItems)
    {
        foreach (LayerItem item in layerItems)
        {
            int index = GetLayers().Count;
            LayerSettings layer = new LayerSettings(index, item.GetOrigin(), item.GetExtent(), item.GetScaleUnits(), index < bottomLayerCount ? pkr : acxa);
            layer.ReplaceLayers(item.GetLayers());
            GetLayers().Add(layer);
        }
    }

    public override void PrepareDirectory()
    {
        writer = new CtbWriter(FilePath, acxe, resolutionY, GetDimensions().X, GetDimensions().Y, layerHeight, (uint)LayerCount, (uint)bottomLayerCount);
    }

    protected override void ReportLayer(int layerIndex)
    {
        ((ExportWriterBase)GetLayers()[layerIndex]).WriteBody(null, this);
    }

    public override void Save()
    {
        writer.Dispose();
        writer = null;
    }

    // The SDK's writer and reader make and read the whole file (PrepareDirectory, Save, Load).
    protected override void WriteHeader(System.IO.Stream stream)
    {
    }

    protected override void WriteHeaderMapped(System.IO.Stream stream)
    {
    }

    protected override void WriteItem(System.IO.Stream stream, int index)
    {
    }

    public override void Load(System.Func<bool> isCancelled)
    {
        using (reader = new CtbReader(FilePath))
        {
            acxe = reader.ResolutionX;
            resolutionY = reader.ResolutionY;
            layerHeight = reader.LayerHeight;
            InitializeCanvas(reader.SizeX, reader.SizeY, (int)acxe, (int)resolutionY, (int)reader.LayerCount);
            for (int i = 0; i < LayerCount && !isCancelled(); i++)
            {
                LayerSettings layer = new LayerSettings(i, (i + 0.5f) * layerHeight, layerHeight, 0f, 0f);
                layer.WriteHeader(null, this);
                GetLayers().Add(layer);
            }
        }
        reader = null;
    }
}
