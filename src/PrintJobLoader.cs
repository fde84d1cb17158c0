/*
 * Loads a print job from a job folder and turns it into imported meshes for the workspace. Run
 * first reads and deserializes projectfile.opr into the static job manifest. It then copies the
 * job's machine, material, placement and orientation settings into Workspace. Next it reopens a
 * previously saved document, if there is one, so that its objects are kept. Last, it reads each
 * model's JSON parameters and binary mesh file. The job, folders, flags, model list and machine
 * name are static, so every instance and every caller of the static accessors share them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using MiteZa;
using MiteZa.code;
using MiteZa.fobject;
using MiteZa.fsettings;
using MiteZa.objects;

internal sealed class PrintJobLoader : ObjectImporter
{
    /// <summary>
    /// Static, so the value set through SetJobFolder is seen by every loader instance, and it is
    /// the root for every path built below.
    /// </summary>
    private static string jobFolder;

    private static string exportFolder;

    private static bool enabledFlag;

    /// <summary>
    /// Set only by LoadProjectFile; ApplyPrintSettings and LoadModels read it, so they depend on
    /// that step having succeeded.
    /// </summary>
    private static ExportManifest job;

    /// <summary>
    /// Replaced with a fresh list at the start of each LoadModels call, so entries from an earlier
    /// run do not carry over.
    /// </summary>
    private static List<ModelInfo> modelInfos;

    /// <summary>
    /// The three base flags are set here, before Run executes, so the import pipeline sees them for
    /// the whole job.
    /// </summary>
    public PrintJobLoader(CompletionCallback callback, LogMessageHandler logger)
        : base(callback, logger)
    {
        base.hasPrecomputedData = false;
        base.autoPlace = true;
        base.refreshAfterImport = true;
    }

    public static string GetJobFolder()
    {
        return PrintJobLoader.jobFolder;
    }

    public static void SetJobFolder(string folder)
    {
        PrintJobLoader.jobFolder = folder;
    }

    public static string GetExportFolder()
    {
        return PrintJobLoader.exportFolder;
    }

    public static void SetExportFolder(string folder)
    {
        PrintJobLoader.exportFolder = folder;
    }

    public static bool GetEnabledFlag()
    {
        return PrintJobLoader.enabledFlag;
    }

    public static void SetEnabledFlag(bool flag)
    {
        PrintJobLoader.enabledFlag = flag;
    }


    public static ExportManifest GetJob()
    {
        return PrintJobLoader.job;
    }

    public static void SetJob(ExportManifest manifest)
    {
        PrintJobLoader.job = manifest;
    }

    public static List<ModelInfo> GetModelInfos()
    {
        return PrintJobLoader.modelInfos;
    }

    public static void SetModelInfos(List<ModelInfo> infos)
    {
        PrintJobLoader.modelInfos = infos;
    }

    private ModelDocument2 GetDocument()
    {
        return document;
    }

    private void SetDocument(ModelDocument2 ywValue)
    {
        document = ywValue;
    }

    /// <summary>
    /// Per-instance, unlike the static job state; it holds only the document reopened from the work
    /// folder path.
    /// </summary>
    private ModelDocument2 document;


    public static string GetMachineName()
    {
        return PrintJobLoader.machineName;
    }

    public static void SetMachineName(string name)
    {
        PrintJobLoader.machineName = name;
    }

    /// <summary>
    /// Accepts only 4 or 5 arguments in which positions 0 and 2 are exactly the two fixed
    /// identifier strings; positions 1, 3 and 4 are not examined here.
    /// </summary>
    public static bool HasValidArguments(string[] args)
    {
        if (args.Length >= 4 && args.Length <= 5)
        {
            if (args[0] == "{e6cc06b5-512d-4a0d-9160-b6462c6e1316}")
            {
                if (args[2] == "{22917fd1-b2ef-4eba-93e3-dd29699add4d}")
                {
                    return (true);
                }
            }
        }
        return false;
    }

    private static string machineName;
    /// <summary>
    /// Only the MIRROR directory is created; the returned path points at an entry inside it, which
    /// LoadExistingDocument tests with File.Exists and may not exist.
    /// </summary>
    public static string CreateWorkFolder()
    {
        string moout = GetJobFolder() + "/MIRROR/" + RenderDefaults.GetWebsiteText();
        if (!Directory.Exists(GetJobFolder() + "/MIRROR"))
            Directory.CreateDirectory(GetJobFolder() + "/MIRROR");
        return moout;
    }

    /// <summary>
    /// Each step depends on the one before it: settings and models need the job that
    /// LoadProjectFile stores. Loading the saved document before the models lets LoadModels skip
    /// meshes whose names are already present.
    /// </summary>
    protected override void Run()
    {
        if (!LoadProjectFile()) return;
        ApplyPrintSettings();
        if (!LoadExistingDocument()) return;
        LoadModels();
    }

    /// <summary>
    /// Returns false after adding a result message for a missing file, a read error, empty content
    /// or a JSON error; the job is replaced only when deserialization succeeds.
    /// </summary>
    bool LoadProjectFile()
    {
        string text = (PrintJobLoader.GetJobFolder() + "/projectfile.opr");

        string json = null;
        if (File.Exists(text))
        {
            try
            {
                using (Stream stream = File.OpenRead(PrintJobLoader.GetJobFolder() + "/projectfile.opr"))
                using (var reader = new StreamReader(stream, Encoding.UTF8))
                {
                    json = reader.ReadToEnd();
                }
            }
            catch (Exception e)
            {
                AddResultMessage("Error: Load Project File: " + e.Message + System.Environment.NewLine);
                return (false);
            }
        }
        else
        {
            AddResultMessage("Error: Can't find project file: " + text + System.Environment.NewLine);
            return (false);
        }
        if (string.IsNullOrEmpty(json))
        {
            AddResultMessage("Error: Project file is empty: " + text + System.Environment.NewLine);
            return (false);
        }
        try
        {
            SetJob((ExportManifest)JsonSerializer.Deserialize(json, typeof(ExportManifest), JsonOptionsFactory.CreateOptions()));
        }
        catch (Exception e)
        {
            AddResultMessage("Error: Load Project File: " + e.Message + System.Environment.NewLine);
            return (false);
        }
        // Called only after a successful parse, so later steps can read printParameters from the
        // job.
        GetJob().EnsurePrintParameters();
        return (true);
    }

    /// <summary>
    /// If nothing exists at the work path, nothing is loaded and the method still returns true. A
    /// load failure is written to the console and rethrown, so Run ends with an exception rather
    /// than a false result.
    /// </summary>
    bool LoadExistingDocument()
    {
        FilePath = PrintJobLoader.CreateWorkFolder();
        if (File.Exists(FilePath))
        {
            try
            {
                SetDocument((new ModelDocument2(null, null, FilePath)));
                GetDocument().Start(true);
                // Restored meshes go into both ImportedObjects and SkippedObjects, which keeps
                // them in the import list while also marking them as skipped.
                foreach (StlModel stl in GetDocument().ImportedObjects)
                {
                    ImportedObjects.Add(stl);
                    SkippedObjects.Add(stl);
                }
                foreach (FLinkedCopy copy in GetDocument().LinkedCopies)
                {
                    LinkedCopies.Add(copy);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }
        }
        return (true);
    }

    /// <summary>
    /// Stops at the first bad link, unreadable file or parse error and returns false, keeping any
    /// models already added. A link whose JSON file is missing is skipped without a message.
    /// </summary>
    bool LoadModels()
    {
        SetModelInfos(new List<ModelInfo>());
        foreach (string model in GetJob().models)
        {
            string[] subs = model.Split(new[] { "\\" }, StringSplitOptions.RemoveEmptyEntries);
            if (subs.Length < 7)
            {
                AddResultMessage("Error: Invalid model link in project: " + model);
                return (false);
            }
            string modelPath = null;
            // Only the last three backslash-separated parts are kept under the job folder; for
            // example "a\b\c\d\e\f\g.json" becomes jobFolder + "/e\f\g.json".
            modelPath = PrintJobLoader.GetJobFolder() + "/" + subs[subs.Length - 3] + "\\" + subs[subs.Length - 2] + "\\" + subs[subs.Length - 1];
            // Replace changes every ".json" in the path, not only the extension.
            string stlPath = modelPath.Replace(".json", ".zds");
            if (File.Exists(modelPath))
            {
                string modelString = null;
                try
                {
                    using (Stream stream = File.OpenRead(modelPath))
                    using (var reader = new StreamReader(stream, Encoding.UTF8))
                    {
                        modelString = reader.ReadToEnd();
                    }
                }
                catch (Exception e)
                {
                    AddResultMessage("Error: Can't open model parameters file: " + modelPath + " - " + e.Message + System.Environment.NewLine);
                    return (false);
                }
                // Taken from the second part of each link; when several models are loaded, the
                // last one read sets the value.
                machineName = subs[1];
                ModelInfo modelParams = null;
                try
                {
                    modelParams = (ModelInfo)JsonSerializer.Deserialize(modelString, typeof(ModelInfo), JsonOptionsFactory.CreateOptions());
                    // Stores the link exactly as written in the project, not the resolved file
                    // path.
                    modelParams.localPath = model;
                    PrintJobLoader.GetModelInfos().Add(modelParams);
                }
                catch (Exception e)
                {
                    AddResultMessage("Error: Can't parse model parameters file: " + modelPath + " - " + e.Message + System.Environment.NewLine);
                    return (false);
                }
                // A model whose mesh file is missing is still recorded in ModelInfos but adds no
                // object.
                if (File.Exists(stlPath) && modelParams != null)
                {
                    StlModel stl = ReadStlModel(stlPath, modelParams.name);
                    // A mesh whose GetObjectName() value matches one already in the list, including one
                    // restored from the saved document, is not added a second time.
                    if (ImportedObjects.Count(a => a.GetObjectName() == stl.GetObjectName()) == 0)
                        ImportedObjects.Add(stl);
                }
            }
        }
        return (true);
    }

    /// <summary>
    /// Does nothing without a job. Each parameter block is applied only when it is present.
    /// </summary>
    void ApplyPrintSettings()
    {
        if (GetJob() == null)
            return;
        Workspace.GetMachine().SizeX = GetJob().printParameters.sizeX_mm;
        Workspace.GetMachine().SizeY = GetJob().printParameters.sizeY_mm;
        Workspace.GetMachine().SizeZ = GetJob().printParameters.sizeZ_mm;
        // Size in millimetres times 1000 divided by the resolution in micrometres, truncated; for
        // example 120 mm at 50 µm gives 120000 / 50 = 2400 pixels.
        Workspace.GetMachine().PixelsX = (int)(Workspace.GetMachine().SizeX * 1000 / GetJob().printParameters.resolutionX_um);
        Workspace.GetMachine().PixelsY = (int)(Workspace.GetMachine().SizeY * 1000 / GetJob().printParameters.resolutionY_um);
        if (GetJob().materialParameters != null)
        {
            Workspace.GetPrintProfile().PName = GetJob().materialParameters.name;
            Workspace.GetPrintProfile().Cost = GetJob().materialParameters.cost_mm3 * 1000;
            Workspace.GetPrintProfile().Density = GetJob().materialParameters.density_kg_mm3 * 1000;
            Workspace.GetPrintProfile().CostCurrency = GetJob().materialParameters.costCurrency;
            // Keeps the first seven characters of the colour string; a shorter string makes
            // Substring throw.
            Workspace.GetPrintProfile().Color = GetJob().materialParameters.color.Substring(0, 7);
            Workspace.GetPrintProfile().ShrinkageScaleX = GetJob().materialParameters.shrinkRatioX;
            Workspace.GetPrintProfile().ShrinkageScaleY = GetJob().materialParameters.shrinkRatioY;
            Workspace.GetPrintProfile().ShrinkageScaleCorrection = true;
        }
        if (GetJob().placementParameters != null)
        {
            PlacementParameters placeparams = GetJob().placementParameters;
            SupportProfile supportProfile;
            bool autoposition = placeparams.nestingMode.Equals("smart");
            bool repositionkeepzero = !autoposition;
            // bool.ToString writes "True"/"False"; for nestingMode "smart" and 2 mm spacing this
            // gives "repositionkeepzero:False;autoposition:True;spacing:2.000". Any other mode
            // swaps both flags.
            Workspace.GetSettings().UINesting = "repositionkeepzero:" + repositionkeepzero.ToString() + ";" + "autoposition:" + autoposition.ToString() + ";" + "spacing:" + placeparams.minPartDistance_mm.ToString("F3");
            Guid SupportGuid = Guid.Empty;
            // The current support profile is replaced only when the text parses as a GUID and a
            // profile of the machine has that id; otherwise the existing one stays.
            if (Guid.TryParse(placeparams.supportProfile, out SupportGuid))
            {
                supportProfile = Workspace.GetMachine().supportprofiles.FirstOrDefault(a => a.ProfileId == SupportGuid);
                if (supportProfile != null)
                    Workspace.SetSupportProfile(supportProfile);
            }
            // The overhang angle is applied to whichever profile is current, whether it was just
            // selected or kept from before.
            if (Workspace.GetSupportProfile() != null)
                Workspace.GetSupportProfile().CriticalAngle = placeparams.criticalOverhangAngle_degree;
            bool autoorient = placeparams.optimizationMode.Equals("automatic");
            bool supportorient = placeparams.optimizationMode.Equals("supportOnly");
            bool minzaxis = placeparams.optimizationMode.Equals("minError");
            // At most one of the three flags is true, because each compares the same mode with a
            // different value; an unrecognised mode leaves all three false.
            Workspace.GetSettings().UIOrient = "minzaxis:" + minzaxis.ToString() + ";supportizationonly:" + supportorient.ToString() + ";autoorient:" + autoorient.ToString();
        }
    }

    /// <summary>
    /// Reads a binary mesh: a 24-byte header that is skipped, two Int32 counts, then the first
    /// count of points as three doubles each and the second count of triangles as three Int32
    /// indices each.
    /// </summary>
    public StlModel ReadStlModel(string file, string name)
    {
        using (var fil = new FileStream(file, FileMode.Open, FileAccess.Read))
        {
            Vector33 min = new Vector33(float.MaxValue);
            Vector33 max = new Vector33(float.MinValue);
            using (BinaryReader r = new BinaryReader(fil))
            {
                r.ReadBytes(24);
                var facetcount = r.ReadInt32();
                var vertexcount = r.ReadInt32();
                long remaining = fil.Length - fil.Position;
                // Rejects negative counts and files too short for the data; for counts 100 and 50
                // it needs 100 * 24 + 50 * 12 = 3000 bytes after the header. The long casts keep
                // the product from overflowing.
                if (facetcount < 0 || vertexcount < 0 || (long)facetcount * 24 + (long)vertexcount * 12 > remaining)
                    throw new InvalidDataException("Invalid mesh header in file: " + file);
                SurfaceMesh mesh = new SurfaceMesh(Workspace.NextId(vertexcount), Workspace.NextPartColor());
                // The second count sizes the triangle array and the first count sizes the point
                // array, matching the order in which the two loops read them.
                mesh.SetFaces(new Triangle3[vertexcount]);
                mesh.SetVertices(new Vector33[facetcount]);
                mesh.InvalidateCaches();
                for (int n = 0; n < facetcount; n++)
                {
                    // Doubles are narrowed to float, and each point widens the running min/max,
                    // which start at the opposite extremes so the first point sets both.
                    var v = new Vector33((float)r.ReadDouble(), (float)r.ReadDouble(), (float)r.ReadDouble());
                    mesh.GetVertices()[n] = v;
                    max = Vector33.Max(v, max);
                    min = Vector33.Min(v, min);
                }
                for (int n = 0; n < vertexcount; n++)
                {
                    mesh.GetFaces()[n].Vertices[0] = r.ReadInt32();
                    mesh.GetFaces()[n].Vertices[1] = r.ReadInt32();
                    mesh.GetFaces()[n].Vertices[2] = r.ReadInt32();
                }
                // With zero points the bounds stay at float.MaxValue and float.MinValue.
                mesh.SetLocalBounds(new BoundingBox2(min, max));
                mesh.RecomputeNormals(null);
                mesh.LinkNeighbours(60, 40, true);
                return (new StlModel(name, mesh));
            }
        }


    }
}
