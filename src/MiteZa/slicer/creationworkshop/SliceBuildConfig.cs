using System.IO;
using System.Xml.Serialization;
using MiteZa.fsettings;

namespace MiteZa.slicer.creationworkshop
{
    /// <summary>
    /// Build settings of a job folder for a machine that reads the layer images itself: resolution,
    /// exposure, lift and anti-aliasing, taken from the machine and the print profile (times in
    /// milliseconds, lengths in millimetres, rates in mm/min).
    /// </summary>
    public sealed class SliceBuildConfig
    {
        public sealed class Ink
        {
            public double SliceHeight;

            public int LayerTime;

            public int FirstLayerTime;

            public int NumberofBottomLayers;
        }

        public double DotsPermmX;

        public double DotsPermmY;

        public int XResolution;

        public int YResolution;

        public Ink InkConfig = new Ink();

        public bool RenderOutlines;

        public int OutlineWidth_Inset;

        public int OutlineWidth_Outset;

        public int BlankTime;

        public string Direction = "Bottom_Up";

        public double LiftDistance;

        public bool AntiAliasing;

        public int AntiAliasingValue;

        public double LiftFeedRate;

        public double BottomLiftFeedRate;

        public double LiftRetractRate;

        public bool FlipX;

        public bool FlipY;

        public SliceBuildConfig()
        {
        }

        public SliceBuildConfig(PrintProfile profile, Machine machine)
        {
            XResolution = machine.PixelsX;
            YResolution = machine.PixelsY;
            DotsPermmX = machine.PixelsX / machine.SizeX;
            DotsPermmY = machine.PixelsY / machine.SizeY;
            InkConfig.SliceHeight = profile.LayerThickness / 1000.0;
            InkConfig.LayerTime = profile.ExposureTime;
            InkConfig.FirstLayerTime = profile.ExposureTimeBottom;
            InkConfig.NumberofBottomLayers = profile.ExposureNrOfBottomLayers;
            BlankTime = profile.ExposureOffTimeBetweenLayers;
            LiftDistance = profile.ZLiftDistance;
            AntiAliasingValue = PrintProfile.GetAntiAliasingSamples(profile.AntiAliasing);
            AntiAliasing = AntiAliasingValue > 1;
            LiftFeedRate = profile.ZLiftSpeed;
            BottomLiftFeedRate = profile.ZLiftSpeedBottom;
            LiftRetractRate = profile.ZLiftSpeedRetract;
            FlipX = machine.FlipX;
            FlipY = machine.FlipY;
        }

        /// <summary>Writes the settings as XML into the job folder.</summary>
        public void Save(string folder)
        {
            using (Stream stream = File.Create(folder + "config.slicing"))
            {
                new XmlSerializer(typeof(SliceBuildConfig)).Serialize(stream, this);
            }
        }
    }
}
