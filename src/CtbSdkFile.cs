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
    public float zLiftDistance, zLiftSpeed, zLiftSpeedRetract, zLiftDistanceFast, zLiftSpeedFast, zLiftDistanceRetractFast, zLiftSpeedRetractFast, restTimeBeforeLift, exposureOffTime, restTimeAfterLift;

    public float zLiftDistanceBottom, zLiftSpeedBottom, zLiftDistanceFastBottom, zLiftSpeedFastBottom, zLiftSpeedRetractBottom, zLiftSpeedRetractFastBottom, zLiftDistanceRetractFastBottom, restTimeBeforeLiftBottom, restTimeAfterLiftBottom, exposureOffTimeBottom;

    public int bottomLayerCount;

    public uint resolutionX, resolutionY;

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
        resolutionX = (uint)machine.PixelsX;
        resolutionY = (uint)machine.PixelsY;
        zLiftDistance = profile.ZLiftDistance;
        zLiftDistanceFast = profile.ZLiftDistanceFast;
        zLiftDistanceRetractFast = profile.ZLiftDistanceRetractFast;
        zLiftSpeed = profile.ZLiftSpeed;
        zLiftSpeedFast = profile.ZLiftSpeedFast;
        zLiftSpeedRetract = profile.ZLiftSpeedRetract;
        zLiftSpeedRetractFast = profile.ZLiftSpeedRetractFast;
        restTimeBeforeLift = profile.RestTimeBeforeLift / 1000f;
        restTimeAfterLift = profile.RestTimeAfterLift / 1000f;
        exposureOffTime = profile.ExposureOffTimeBetweenLayers / 1000f;
        zLiftDistanceBottom = profile.ZLiftDistanceBottom;
        zLiftDistanceFastBottom = profile.ZLiftDistanceFastBottom;
        zLiftDistanceRetractFastBottom = profile.ZLiftDistanceRetractFastBottom;
        zLiftSpeedBottom = profile.ZLiftSpeedBottom;
        zLiftSpeedFastBottom = profile.ZLiftSpeedFastBottom;
        zLiftSpeedRetractBottom = profile.ZLiftSpeedRetractBottom;
        zLiftSpeedRetractFastBottom = profile.ZLiftSpeedRetractFastBottom;
        restTimeBeforeLiftBottom = profile.RestTimeBeforeLiftBottom / 1000f;
        restTimeAfterLiftBottom = profile.RestTimeAfterLiftBottom / 1000f;
        exposureOffTimeBottom = profile.ExposureOffTimeBetweenLayersBottom / 1000f;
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
            LayerSettings layer = new LayerSettings(index, item.GetOrigin(), item.GetExtent(), item.GetScaleUnits(), index < bottomLayerCount ? exposureOffTimeBottom : exposureOffTime);
            layer.ReplaceLayers(item.GetLayers());
            GetLayers().Add(layer);
        }
    }

    public override void PrepareDirectory()
    {
        writer = new CtbWriter(FilePath, resolutionX, resolutionY, GetDimensions().X, GetDimensions().Y, layerHeight, (uint)LayerCount, (uint)bottomLayerCount);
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
            resolutionX = reader.ResolutionX;
            resolutionY = reader.ResolutionY;
            layerHeight = reader.LayerHeight;
            InitializeCanvas(reader.SizeX, reader.SizeY, (int)resolutionX, (int)resolutionY, (int)reader.LayerCount);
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
