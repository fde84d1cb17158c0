using System.IO;
using CtbSdkInterop;

/// <summary>
/// Holds one layer's print settings and its run-length pixel data, which are exchanged with the SDK
/// through FCtbLayerData.
/// </summary>
internal sealed class LayerSettings : ExportWriterBase
{
    public float LayerZ;
    public float ExposureTime = 6f;
    public float LightOffTime;
    public float LiftHeight = 5f;
    public float LiftSpeed = 65f;
    public float LiftHeight2;
    public float LiftSpeed2;
    public float DropSpeed = 150f;
    public float DropHeight2;
    public float DropSpeed2;
    public float RestTimeBeforeLift;
    public float RestTimeAfterLift;
    public float RestTimeAfterRetract;
    public float Pwm = 255f;
    public uint LayerIndex;
    public System.Collections.Generic.List<uint> ImageLengths;
    public System.Collections.Generic.List<byte> ImageColors;
    public LayerSettings(int layerIndex, float layerZ, float layerHeight, float exposureTime, float lightOffTime) : base(layerIndex, layerZ, layerHeight, null)
    {
        // A negative Z is clamped to 0.
        LayerZ = System.Math.Max(0f, layerZ);
        ExposureTime = exposureTime;
        LightOffTime = lightOffTime;
        LayerIndex = (uint)layerIndex;
    }
	/// <summary>
	/// Reads layer GetIndex() through the SDK reader pnt() and copies every setting and both run lists
	/// into this object.
	/// </summary>
	public override void WriteHeader(Stream stream, ExporterBase exporter)
	{
		var t_CtbReader = ((CtbSdkFile)exporter).pnt();
		using var ctb = new FCtbLayerData((uint)GetIndex());
		var SliceLayer = t_CtbReader.SliceLayer(ctb);
		LayerZ = ctb.currZ;
		ExposureTime = ctb.exposureTime;
		LightOffTime = ctb.lightOffTime;
		LiftHeight = ctb.liftHeight;
		LiftSpeed = ctb.liftSpeed;
		LiftHeight2 = ctb.liftHeight2;
		LiftSpeed2 = ctb.liftSpeed2;
		DropSpeed = ctb.dropSpeed;
		DropHeight2 = ctb.dropHeight2;
		DropSpeed2 = ctb.dropSpeed2;
		RestTimeBeforeLift = ctb.restTimeBeforeLift;
		RestTimeAfterLift = ctb.restTimeAfterLift;
		RestTimeAfterRetract = ctb.restTimeAfterRetract;
		Pwm = ctb.pwm;
		ImageColors = ctb.ImageDataColor;
		ImageLengths = ctb.ImageDataLength;
		DrawHub.WriteDebug("[" + GetIndex() + "] Layer pixel analyzed " + SliceLayer);
	}
	public override void WriteBody(Stream stream, ExporterBase exporter)
	{
		var t_CtbWriter = ((CtbSdkFile)exporter).GetWriter();
		using var ctb = new FCtbLayerData((uint)GetIndex());
		ctb.currZ = LayerZ;
		ctb.exposureTime = ExposureTime;
		ctb.lightOffTime = LightOffTime;
		ctb.liftHeight = ((CtbSdkFile)exporter).acwg;
		ctb.liftHeight2 = ((CtbSdkFile)exporter).acws;
		ctb.dropHeight2 = ((CtbSdkFile)exporter).acwu;
		ctb.liftSpeed = ((CtbSdkFile)exporter).acwh;
		ctb.liftSpeed2 = ((CtbSdkFile)exporter).acwt;
		ctb.dropSpeed = ((CtbSdkFile)exporter).acwi;
		ctb.dropSpeed2 = ((CtbSdkFile)exporter).acwv;
		ctb.restTimeBeforeLift = ((CtbSdkFile)exporter).acwz;
		ctb.restTimeAfterLift = ((CtbSdkFile)exporter).acxb;
		ctb.restTimeAfterRetract = ((CtbSdkFile)exporter).acxa;
		// Layers whose index is below bottomLayerCount take the second set of lift, drop and rest values
		// instead of the first.
		if (GetIndex() < ((CtbSdkFile)exporter).bottomLayerCount)
		{
			ctb.liftHeight = ((CtbSdkFile)exporter).acwe;
			ctb.liftHeight2 = ((CtbSdkFile)exporter).acwq;
			ctb.dropHeight2 = ((CtbSdkFile)exporter).acwy;
			ctb.liftSpeed = ((CtbSdkFile)exporter).acwf;
			ctb.liftSpeed2 = ((CtbSdkFile)exporter).acwr;
			ctb.dropSpeed = ((CtbSdkFile)exporter).acww;
			ctb.dropSpeed2 = ((CtbSdkFile)exporter).acwx;
			ctb.restTimeBeforeLift = ((CtbSdkFile)exporter).pks;
			ctb.restTimeAfterLift = ((CtbSdkFile)exporter).pkt;
			ctb.restTimeAfterRetract = ((CtbSdkFile)exporter).pkr;
		}
		// Exposure, Z, pwm and pixel runs come from this layer. The motion settings come from the
		// exporter.
		ctb.pwm = Pwm;
        ctb.ImageDataColor = ImageColors;
		ctb.ImageDataLength = ImageLengths;
		var SliceLayer = t_CtbWriter.SliceLayer(ctb);
	}
    /// <summary>
    /// Expands the parallel run lists into an image of acxe by resolutionY.
    /// </summary>
    public override byte[] GetSliceImage(ExporterBase exporter)
    {
        var v = (CtbSdkFile)exporter;
        return PixelConverter.ExpandRunsWithCounts((int)v.acxe, (int)v.resolutionY, ImageLengths, ImageColors);
    }
    public override void StoreImage(byte[] data, ExporterBase exporter)
    {
        _ = (CtbSdkFile)exporter;
        // GroupRuns returns run lengths in Item1 and colors in Item2. The two lists stay parallel.
        var temp = PixelConverter.GroupRuns(data);
        ImageColors = temp.Item2;
        ImageLengths = temp.Item1;
    }
}
