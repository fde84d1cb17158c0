using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace MiteZa.slicer.creationworkshop
{
    /// <summary>
    /// The list of files in a job folder: the settings, the G-code and one entry per layer image.
    /// </summary>
    public sealed class manifest
    {
        public string Slicing = "config.slicing";

        public string GCode = "gcode/build_file.gcode";

        public List<string> Slices;

        public manifest()
        {
        }

        public manifest(SliceJob job)
        {
            Slices = job.Slices.Select(slice => slice.filename).ToList();
        }

        /// <summary>Writes the manifest as XML into the job folder.</summary>
        public void Save(string folder)
        {
            using (Stream stream = File.Create(folder + "manifest.xml"))
            {
                new XmlSerializer(typeof(manifest)).Serialize(stream, this);
            }
        }
    }
}
