using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using MiteZa.objects;

namespace MiteZa.slicer
{
    /// <summary>
    /// Description of a sliced job (size, volume, previews and the layer list) that goes into the
    /// job folder beside the layer images.
    /// </summary>
    public sealed class SliceJob
    {
        public string Description;

        public float Volume;

        public string VolumeUnit;

        public string DimensionUnit;

        public float DimensionX;

        public float DimensionY;

        public float DimensionZ;

        public int AmountOfSlices;

        public string PreviewImage;

        public string PreviewImage2;

        public string SpatialFilter;

        public string Machine;

        public List<Slice> Slices = new List<Slice>();

        public SliceJob()
        {
        }

        public SliceJob(List<StlModel> parts)
        {
        }

        /// <summary>Writes the job as XML.</summary>
        public void Save(string path)
        {
            using (Stream stream = File.Create(path))
            {
                new XmlSerializer(typeof(SliceJob)).Serialize(stream, this);
            }
        }
    }
}
