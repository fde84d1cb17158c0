/*
 * Holds one layer's print settings and its image as two parallel run lists, lengths and colors,
 * and moves them between this object and an SDK layer record through an exporter that must be a
 * CtbSdkFile. WriteHeader loads a layer from the SDK reader, and WriteBody fills a record and
 * passes it to the SDK writer. GetSliceImage and StoreImage convert between the run lists and a
 * full pixel buffer.
 */
using System.IO;
using CtbSdkInterop;

internal sealed class LayerSettings : ExportWriterBase
{
    public float LayerZ;
    /// <summary>
    /// The constructor replaces ExposureTime, so the lift, drop and Pwm defaults here are what a
    /// freshly built layer keeps until WriteHeader loads values.
    /// </summary>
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
    /// <summary>
    /// Filled only by WriteHeader or StoreImage; a layer built by the constructor alone has both
    /// lists null.
    /// </summary>
    public System.Collections.Generic.List<uint> ImageLengths;
    public System.Collections.Generic.List<byte> ImageColors;
    public LayerSettings(int layerIndex, float layerZ, float layerHeight, float exposureTime, float lightOffTime) : base(layerIndex, layerZ, layerHeight, null)
    {
        // The base gets the raw layerZ while this field is clamped at zero, so a layerZ of -0.02
        // is stored here as 0.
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
		// Any exporter that is not a CtbSdkFile throws InvalidCastException here; the SliceLayer
		// return value only feeds the debug line.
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
		// Z, exposure, light-off time, Pwm and the run lists come from this object, but every
		// lift, drop and rest value comes from the exporter, so values WriteHeader loaded into
		// those fields are not written back; restTimeAfterRetract takes exposureOffTime.
		ctb.currZ = LayerZ;
		ctb.exposureTime = ExposureTime;
		ctb.lightOffTime = LightOffTime;
		ctb.liftHeight = ((CtbSdkFile)exporter).zLiftDistance;
		ctb.liftHeight2 = ((CtbSdkFile)exporter).zLiftDistanceFast;
		ctb.dropHeight2 = ((CtbSdkFile)exporter).zLiftDistanceRetractFast;
		ctb.liftSpeed = ((CtbSdkFile)exporter).zLiftSpeed;
		ctb.liftSpeed2 = ((CtbSdkFile)exporter).zLiftSpeedFast;
		ctb.dropSpeed = ((CtbSdkFile)exporter).zLiftSpeedRetract;
		ctb.dropSpeed2 = ((CtbSdkFile)exporter).zLiftSpeedRetractFast;
		ctb.restTimeBeforeLift = ((CtbSdkFile)exporter).restTimeBeforeLift;
		ctb.restTimeAfterLift = ((CtbSdkFile)exporter).restTimeAfterLift;
		ctb.restTimeAfterRetract = ((CtbSdkFile)exporter).exposureOffTime;
		// Layers whose index is below bottomLayerCount take the second set of lift, drop and rest values
		// instead of the first.
		if (GetIndex() < ((CtbSdkFile)exporter).bottomLayerCount)
		{
			// With bottomLayerCount 3, layers 0, 1 and 2 land here, and layer 3 keeps the values
			// set above.
			ctb.liftHeight = ((CtbSdkFile)exporter).zLiftDistanceBottom;
			ctb.liftHeight2 = ((CtbSdkFile)exporter).zLiftDistanceFastBottom;
			ctb.dropHeight2 = ((CtbSdkFile)exporter).zLiftDistanceRetractFastBottom;
			ctb.liftSpeed = ((CtbSdkFile)exporter).zLiftSpeedBottom;
			ctb.liftSpeed2 = ((CtbSdkFile)exporter).zLiftSpeedFastBottom;
			ctb.dropSpeed = ((CtbSdkFile)exporter).zLiftSpeedRetractBottom;
			ctb.dropSpeed2 = ((CtbSdkFile)exporter).zLiftSpeedRetractFastBottom;
			ctb.restTimeBeforeLift = ((CtbSdkFile)exporter).restTimeBeforeLiftBottom;
			ctb.restTimeAfterLift = ((CtbSdkFile)exporter).restTimeAfterLiftBottom;
			ctb.restTimeAfterRetract = ((CtbSdkFile)exporter).exposureOffTimeBottom;
		}
		ctb.pwm = Pwm;
        ctb.ImageDataColor = ImageColors;
		ctb.ImageDataLength = ImageLengths;
		var SliceLayer = t_CtbWriter.SliceLayer(ctb);
	}
    /// <summary>
    /// Expands the parallel run lists into an image of resolutionX by resolutionY.
    /// </summary>
    public override byte[] GetSliceImage(ExporterBase exporter)
    {
        var v = (CtbSdkFile)exporter;
        return PixelConverter.ExpandRunsWithCounts((int)v.resolutionX, (int)v.resolutionY, ImageLengths, ImageColors);
    }
    public override void StoreImage(byte[] data, ExporterBase exporter)
    {
        _ = (CtbSdkFile)exporter;
        // GroupRuns gives lengths in Item1 and colors in Item2, the same pairing GetSliceImage
        // passes back to ExpandRunsWithCounts.
        var temp = PixelConverter.GroupRuns(data);
        ImageColors = temp.Item2;
        ImageLengths = temp.Item1;
    }
}
