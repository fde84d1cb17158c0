using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using MiteZa.slicer.gcode;
using SkiaSharp;

namespace MiteZa.fsettings
{
    /// <summary>
    /// A printer: its build platform, slice output and G-code texts, with its print and support
    /// profiles. Stored with the settings by XmlSerializer, so every stored value is a public
    /// read/write property and the parameterless constructor is kept. The names match IMachineView,
    /// whose presenter copies the same-named properties.
    /// </summary>
    [Serializable]
    public sealed class Machine
    {
        /// <summary>
        /// The machine's placeholders, filled in by ExpandPlaceholders.
        /// </summary>
        public static readonly string[] TemplateKeywords = { "{machineName}", "{resolutionX}", "{resolutionY}", "{sizeX}", "{sizeY}", "{sizeZ}", "{pixelSizeX}", "{pixelSizeY}" };

        /// <summary>
        /// The machine's placeholders with the print profile's (PrintProfile.ExpandPlaceholders).
        /// </summary>
        public static readonly string[] ExtendedTemplateKeywords = TemplateKeywords.Concat(new[] { "{name}", "{layerThickness}", "{exposureTime}", "{exposureTimeBottom}", "{exposureBottomLayers}", "{liftHeight}", "{liftSpeed}", "{retractSpeed}" }).ToArray();

        public Guid Id { get; set; }
        public Guid TypeId { get; set; }
        public string Name { get; set; }
        public MachineType Type { get; set; }
        public bool Default { get; set; }
        public DateTime LastUpdated { get; set; }
        public string MachineVersion { get; set; }
        public string IntegrationGuide { get; set; }
        public string UserRemarks { get; set; }

        public float SizeX { get; set; } = 120f;
        public float SizeY { get; set; } = 68f;
        public float SizeZ { get; set; } = 150f;
        public int PixelsX { get; set; } = 1920;
        public int PixelsY { get; set; } = 1080;
        public bool SectionDeadZone { get; set; }
        public float DeadzoneXmin { get; set; }
        public float DeadzoneXmax { get; set; }
        public float DeadzoneYmin { get; set; }
        public float DeadzoneYmax { get; set; }
        public float OriginX { get; set; }
        public float OriginY { get; set; }
        public bool PlatformDraw { get; set; }
        public bool PlatformAutoCenter { get; set; }
        public string PlatformStlColor { get; set; } = "#C0C0C0";
        public string PlatformStlFileName { get; set; }
        public float BuildTableDistanceLow { get; set; }
        public float BuildTableDistanceHigh { get; set; }
        public int RequiredMaterialMl { get; set; }
        public string PlatformLabelXmin { get; set; }
        public string PlatformLabelXmax { get; set; }
        public string PlatformLabelYmin { get; set; }
        public string PlatformLabelYmax { get; set; }
        public bool PlatformUseCustomLabels { get; set; }
        public float CriticalBuildAngle { get; set; } = 30f;

        public bool LightMaskActivated { get; set; }
        public string LightMaskCustomPath { get; set; }
        public bool SectionSlaCoordinateCorrection { get; set; }
        public bool SlaCoordinateCorrection { get; set; }
        public string SlaCoordinateCorrectionX { get; set; }
        public string SlaCoordinateCorrectionY { get; set; }
        public InkjetType InkjetMachineType { get; set; }
        public bool InkjetCircularOutputPng { get; set; }
        public float InkjetCircularInnerRadiusMm { get; set; }
        public int NrOfSwaths { get; set; }
        public float SwathWidth { get; set; }
        public int SwathNozzleCount { get; set; }

        public bool SettingZBleedCorrection { get; set; } = true;
        public bool SettingShrinkageScaling { get; set; } = true;
        public bool SettingCurveReduction { get; set; } = true;
        public bool SettingAntiAliasing { get; set; } = true;
        public bool SettingPixelDimming { get; set; } = true;
        public bool SettingXYCorrection { get; set; } = true;

        public SliceFormat SliceFormatId { get; set; }
        public string SliceFileName { get; set; } = "{LayerNr}";
        public string SliceJobName { get; set; } = "{JobName}";
        public bool FlipX { get; set; }
        public bool FlipY { get; set; }
        public bool GCodeExportForDlp { get; set; }
        public bool Zip { get; set; }
        public string ZipExtension { get; set; } = "zip";
        public bool DeleteFolderAfterZip { get; set; }
        public bool ExternalProgram { get; set; }
        public bool ExternalProgramSurpressQuestionToOpen { get; set; }
        public string ExternalProgramPath { get; set; }
        public string ExternalProgramName { get; set; }
        public string ExternalProgramArguments { get; set; }
        public string StlLinkPath { get; set; }
        public StlLinkTyp StlLinkFileType { get; set; }
        public bool NanoDLP { get; set; }
        public string NanoDLPIPAddress { get; set; }
        public string HttpUploadUrl { get; set; }
        public string HttpUploadParamName { get; set; }
        public string HttpUploadParamFileName { get; set; }
        public bool HttpUploadStartAfterSlicing { get; set; }
        public bool SectionUdpUpload { get; set; }
        public int UdpServerPort { get; set; }
        public int UdpClientPort { get; set; }
        public bool UdpUploadStartAfterSlicing { get; set; }

        public string GcodeFilename { get; set; } = "print.gcode";
        public string GCodeStart { get; set; } = string.Empty;
        public string GCodeLayer { get; set; } = string.Empty;
        public string GCodeEnd { get; set; } = string.Empty;
        public string GCodeLineFormat { get; set; } = string.Empty;
        public GCodeEndOfLineChar GCodeLineEnding { get; set; }

        public List<PrintProfile> printprofiles { get; set; } = new List<PrintProfile>();
        public List<SupportProfile> supportprofiles { get; set; } = new List<SupportProfile>();
        public List<MachineExportFile> exportfiles { get; set; } = new List<MachineExportFile>();

        public Machine()
        {
        }

        public Machine(MachineType type, string name)
        {
            Id = Guid.NewGuid();
            TypeId = Guid.NewGuid();
            Type = type;
            Name = name;
            LastUpdated = DateTime.Now;
        }

        /// <summary>
        /// Gives a new machine its first print and support profile, so the selection code that takes
        /// the first of each finds one.
        /// </summary>
        public void CreateDefaultVariations()
        {
            PrintProfile printProfile = new PrintProfile(Id);
            printProfile.Default = true;
            printprofiles.Add(printProfile);
            supportprofiles.Add(new SupportProfile(Id));
        }

        /// <summary>
        /// A machine added from the list gets its own ids and time stamp, and its profiles follow the
        /// new machine id.
        /// </summary>
        public void SetNewMachineVariables()
        {
            Id = Guid.NewGuid();
            LastUpdated = DateTime.Now;
            foreach (PrintProfile p in printprofiles)
            {
                p.PMachineId = Id;
            }
            foreach (SupportProfile s in supportprofiles)
            {
                s.SMachineId = Id;
            }
            if (printprofiles.Count == 0 || supportprofiles.Count == 0)
            {
                CreateDefaultVariations();
            }
        }

        public void ResetId()
        {
            SetNewMachineVariables();
        }

        public void SetDefault()
        {
            foreach (Machine m in Workspace.GetSettings().Machines2)
            {
                m.Default = m == this;
            }
        }

        /// <summary>
        /// A new machine like this one (a duplicate in the machines list, a catalog update's
        /// replacement): the copy and its profiles get their own ids.
        /// </summary>
        public Machine Clone()
        {
            Machine copy = GetMachineCopy();
            copy.printprofiles.ForEach(p => p.PId = Guid.NewGuid());
            copy.supportprofiles.ForEach(s => s.ProfileId = Guid.NewGuid());
            copy.SetNewMachineVariables();
            return copy;
        }

        /// <summary>
        /// A deep copy made by an XML round trip, ids kept, so a slice job can change it freely.
        /// </summary>
        public Machine GetMachineCopy()
        {
            XmlSerializer xs = new XmlSerializer(typeof(Machine));
            using (MemoryStream ms = new MemoryStream())
            {
                xs.Serialize(ms, this);
                ms.Position = 0;
                return (Machine)xs.Deserialize(ms);
            }
        }

        public string GetFileName()
        {
            string safe = Name ?? string.Empty;
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                safe = safe.Replace(c, '-');
            }
            return safe;
        }

        public void Export(string filePath)
        {
            XmlSerializer xs = new XmlSerializer(typeof(Machine));
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.NewLineHandling = NewLineHandling.Entitize;
            settings.Indent = true;
            using (XmlWriter writer = XmlWriter.Create(filePath, settings))
            {
                xs.Serialize(writer, this);
            }
        }

        /// <summary>
        /// Millimetres per pixel in X and Y; for example 120 mm over 1920 pixels gives 0.0625.
        /// </summary>
        public Vector2 GetPixelSize()
        {
            return new Vector2(SizeX / PixelsX, SizeY / PixelsY);
        }

        /// <summary>
        /// Fills the machine's placeholders into a text; sizes in mm, pixel sizes with six decimals.
        /// </summary>
        public string ExpandPlaceholders(string lines)
        {
            lines = lines.Replace("{machineName}", Name);
            lines = lines.Replace("{resolutionX}", PixelsX.ToString());
            lines = lines.Replace("{resolutionY}", PixelsY.ToString());
            lines = lines.Replace("{sizeX}", SizeX.ToString("0.000000"));
            lines = lines.Replace("{sizeY}", SizeY.ToString("0.000000"));
            lines = lines.Replace("{sizeZ}", SizeZ.ToString("0.000000"));
            lines = lines.Replace("{pixelSizeX}", GetPixelSize().X.ToString("0.000000"));
            lines = lines.Replace("{pixelSizeY}", GetPixelSize().Y.ToString("0.000000"));
            return lines;
        }

        /// <summary>
        /// The platform seen from above: the build area's X and Y.
        /// </summary>
        public BoundingBox GetPlateBounds()
        {
            return new BoundingBox(new Vector2(-SizeX / 2f, -SizeY / 2f), new Vector2(SizeX / 2f, SizeY / 2f));
        }

        public Vector33 GetBuildVolume()
        {
            return new Vector33(SizeX, SizeY, SizeZ);
        }

        /// <summary>
        /// The platform is centred on the origin: X and Y run from minus to plus half the size, Z
        /// from 0 to SizeZ.
        /// </summary>
        public BoundingBox2 GetBuildArea()
        {
            return new BoundingBox2(new Vector33(-SizeX / 2f, -SizeY / 2f, 0f), new Vector33(SizeX / 2f, SizeY / 2f, SizeZ));
        }

        public BoundingBox2 GetPlatformBounds() => GetBuildArea();

        /// <summary>
        /// The build area less the dead zones along its four edges, when they are on.
        /// </summary>
        public BoundingBox2 GetDeadZoneBounds()
        {
            if (!SectionDeadZone)
            {
                return GetBuildArea();
            }
            return new BoundingBox2(new Vector33(-SizeX / 2f + DeadzoneXmin, -SizeY / 2f + DeadzoneYmin, 0f), new Vector33(SizeX / 2f - DeadzoneXmax, SizeY / 2f - DeadzoneYmax, SizeZ));
        }

        public float GetHeight() => SizeZ;
        public Vector2 GetBuildPlatePosition() => new Vector2(-SizeX / 2f, -SizeY / 2f);
        public Vector2 GetBuildPlatePositionAdded() => new Vector2(SizeX / 2f, SizeY / 2f);

        public Vector33 GetBuildPlatePoint()
        {
            return new Vector33(0f, 0f, 0f);
        }

        /// <summary>
        /// The axis cross starts at the machine's origin, a place on the plate (centre 0) that the
        /// output subtracts from each coordinate.
        /// </summary>
        public Vector33 GetAxisOrigin()
        {
            return new Vector33(OriginX, OriginY, 0f);
        }

        public float GetAxisLength()
        {
            return Math.Min(SizeX, SizeY) / 4f;
        }

        /// <summary>
        /// Reads the platform model (PlatformStlFileName) as an STL import reads a part, in the
        /// background and without adding it to the plate; once read it joins
        /// Workspace.PlatformMeshes, which the build-plate scene draws, centred on the plate when
        /// PlatformAutoCenter is set.
        /// </summary>
        public void RequestPlatformStlFileLoading()
        {
            string file = PlatformStlFileName;
            bool center = PlatformAutoCenter;
            new ImporterBase((failed, job, message) => ItemCommands.QueueAction(() =>
            {
                ImporterBase importer = (ImporterBase)job;
                if (failed)
                {
                    AppHost.GetTheme().Delete(message);
                    return;
                }
                Vector33[] points = importer.VertexBuffers[0];
                if (center && points.Length > 0)
                {
                    Vector33 middle = new Vector33((points.Min(p => p.X) + points.Max(p => p.X)) / 2f, (points.Min(p => p.Y) + points.Max(p => p.Y)) / 2f, 0f);
                    points = points.Select(p => p - middle).ToArray();
                }
                importer.ImportedObjects[0].WeldImportedCorners(points);
                Workspace.PlatformMeshes[file] = importer.ImportedObjects[0].GetItems().First();
            }), null, file).Start(false);
        }

        /// <summary>
        /// The largest side of the build volume.
        /// </summary>
        public float GetMaxDimension() => Math.Max(SizeX, Math.Max(SizeY, SizeZ));

        /// <summary>
        /// The light-mask measuring grid: rows x columns dots of the given diameter (mm), spaced
        /// spacingX/spacingY and centred on the plate, drawn at the machine's resolution in the
        /// given grey (1 to 255) on black, saved as a PNG beside the settings and made the
        /// machine's mask while enabled. Returns an error text, or null.
        /// </summary>
        public string CreateLightMaskGrid(bool enabled, float brightness, int columns, int rows, float diameter, float spacingX, float spacingY)
        {
            try
            {
                float scaleX = PixelsX / SizeX;
                float scaleY = PixelsY / SizeY;
                byte grey = (byte)Math.Max(0f, Math.Min(255f, brightness));
                using (SKBitmap bitmap = new SKBitmap(PixelsX, PixelsY))
                {
                    using (SKCanvas canvas = new SKCanvas(bitmap))
                    using (SKPaint paint = new SKPaint { Color = new SKColor(grey, grey, grey), Style = SKPaintStyle.Fill, IsAntialias = true })
                    {
                        canvas.Clear(SKColors.Black);
                        float left = (SizeX - (columns - 1) * spacingX) / 2f;
                        float top = (SizeY - (rows - 1) * spacingY) / 2f;
                        for (int i = 0; i < columns; i++)
                        {
                            for (int j = 0; j < rows; j++)
                            {
                                canvas.DrawOval((left + i * spacingX) * scaleX, (top + j * spacingY) * scaleY, diameter / 2f * scaleX, diameter / 2f * scaleY, paint);
                            }
                        }
                    }
                    string path = PathBuilder.CreateUniqueId("lightmask.png", Id);
                    using (FileStream stream = File.Create(path))
                    {
                        bitmap.Encode(SKEncodedImageFormat.Png, 100).SaveTo(stream);
                    }
                    LightMaskCustomPath = path;
                }
                LightMaskActivated = enabled;
                return null;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Before slicing: faces without area (two corners the same) are dropped from the parts'
        /// meshes, as they cut no layer. Linked copies share their source's meshes.
        /// </summary>
        public void OptimizeTriangleCount(List<StlModel> parts, List<MiteZa.fobject.FLinkedCopy> linkedCopies)
        {
            foreach (Mesh2 mesh in parts.SelectMany(p => p.GetItems()))
            {
                Triangle3[] all = mesh.GetFaces();
                int[] index = new int[all.Length];
                List<Triangle3> faces = new List<Triangle3>();
                for (int i = 0; i < all.Length; i++)
                {
                    FaceIndices v = all[i].Vertices;
                    index[i] = v[0] != v[1] && v[1] != v[2] && v[0] != v[2] ? faces.Count : -1;
                    if (index[i] != -1)
                    {
                        faces.Add(all[i]);
                    }
                }
                if (faces.Count == all.Length)
                {
                    continue;
                }
                // Neighbour indices follow the faces to their new places; a dropped neighbour is none.
                for (int i = 0; i < faces.Count; i++)
                {
                    Triangle3 face = faces[i];
                    FaceIndices n = face.Neighbors;
                    face.Neighbors = new FaceIndices(Remap(index, n[0]), Remap(index, n[1]), Remap(index, n[2]));
                    faces[i] = face;
                }
                mesh.SetFaces(faces.ToArray());
                mesh.InvalidateCaches();
            }
        }

        private static int Remap(int[] index, int face) => face >= 0 && face < index.Length ? index[face] : -1;

        public static SKBitmap GetMachineLogo(MachineType t)
        {
            SKBitmap bitmap = new SKBitmap(64, 64);
            using (SKCanvas canvas = new SKCanvas(bitmap))
            using (SKPaint paint = new SKPaint { Color = t == MachineType.SLA ? SKColors.SteelBlue : t == MachineType.Inkjet ? SKColors.SeaGreen : SKColors.DarkOrange, IsAntialias = true })
            {
                canvas.Clear(SKColors.Transparent);
                canvas.DrawRect(8, 40, 48, 16, paint);
                canvas.DrawRect(20, 8, 24, 28, paint);
            }
            return bitmap;
        }

        /// <summary>
        /// The machine's logo scaled to a square of the given size; border adds a grey frame, gray
        /// draws it without colour.
        /// </summary>
        public SKBitmap CreateThumbnail(int size, bool border, bool gray)
        {
            SKBitmap logo = GetMachineLogo(Type);
            SKBitmap bitmap = new SKBitmap(size, size);
            using (SKCanvas canvas = new SKCanvas(bitmap))
            using (SKPaint paint = new SKPaint { FilterQuality = SKFilterQuality.Medium })
            {
                canvas.Clear(SKColors.Transparent);
                if (gray)
                {
                    paint.ColorFilter = SKColorFilter.CreateColorMatrix(new float[] { 0.3f, 0.59f, 0.11f, 0, 0, 0.3f, 0.59f, 0.11f, 0, 0, 0.3f, 0.59f, 0.11f, 0, 0, 0, 0, 0, 1, 0 });
                }
                canvas.DrawBitmap(logo, new SKRect(0, 0, size, size), paint);
                if (border)
                {
                    using (SKPaint frame = new SKPaint { Color = SKColors.Gray, Style = SKPaintStyle.Stroke })
                    {
                        canvas.DrawRect(0, 0, size - 1, size - 1, frame);
                    }
                }
            }
            return bitmap;
        }
    }
}
