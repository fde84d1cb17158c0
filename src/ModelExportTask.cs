/*
 * Exports the open workspace into a print job folder and offers exported files for opening in
 * another program. ModelExportTask.Run takes four steps in a fixed order: it records which models
 * were added or removed and rewrites the job's data.json, runs a profile export, writes each
 * model's data.json, mesh, supports and thumbnail under the qualavik folder, then renders an
 * overview snapshot. The first failing step ends the run. Models are matched to their job entries
 * by name throughout, so the later steps rely on the manifest step having created an entry for
 * every workspace model. ExportToProgramAction lists files from the navigator's output folder as
 * thumbnails and launches a completed export's output path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using SkiaSharp;

internal sealed class ModelExportTask : ProjectFileBase
{
	public ModelExportTask(StatusCallback a, LogMessageHandler d, string e, bool o) : base(a, d, e, o)
	{
	}

	/// <summary>
	/// Each step logs its own error and returns false, and the run stops there; StopTiming is
	/// reached only when all four succeed. A manifest failure passes true to Finished, while every
	/// other outcome passes false.
	/// </summary>
	protected override void Run()
	{
		StartTiming();
		if (!UpdateManifest())
		{
			this.Finished?.Invoke(true, null);
			return;
		}
		if (!ExportProject())
		{
			this.Finished?.Invoke(false, null);
			return;
		}
		if (!ExportModels())
		{
			this.Finished?.Invoke(false, null);
			return;
		}
		if (!SaveOverviewSnapshot())
		{
			this.Finished?.Invoke(false, null);
			return;
		}
		StopTiming();
		this.Finished?.Invoke(false, null);
	}

	/// <summary>
	/// Compares workspace STLs with the job's model infos by name in both directions. An STL with
	/// no info yields a "Models Added" record, and an info with no STL yields a "Models Removed"
	/// record; all of them are appended to the job's modifications. Returns false without writing
	/// data.json when the job folder has no qualavik subfolder.
	/// </summary>
	private bool UpdateManifest()
	{
		List<AuditRecord> list = new List<AuditRecord>();
		if (PrintJobLoader.GetModelInfos() != null)
		{
			foreach (StlModel item in Workspace.Stls)
			{
				StlFilter filter = new StlFilter();
				filter.Stl = item;
				if (PrintJobLoader.GetModelInfos().Where(filter.MatchesName).Count() == 0)
				{
					list.Add(new AuditRecord
					{
						operation = "Models Added",
						timestamp = DateTime.UtcNow.ToString("dd/MM/yyyy hh:mm:ss.ms tt"),
						User = Environment.UserName,
						model = item.GetName()
					});
				}
			}
			using List<ModelInfo>.Enumerator enumerator = PrintJobLoader.GetModelInfos().GetEnumerator();
			while (enumerator.MoveNext())
			{
				ModelFilter modelFilter = new ModelFilter();
				ModelInfo current = enumerator.Current;
				modelFilter.Model = current;
				if (Workspace.Stls.Where(modelFilter.MatchesModelName).Count() == 0)
				{
					list.Add(new AuditRecord
					{
						operation = "Models Removed",
						timestamp = DateTime.UtcNow.ToString("dd/MM/yyyy hh:mm:ss.ms tt"),
						User = Environment.UserName,
						model = current.name
					});
				}
			}
			PrintJobLoader.GetJob().modifications.AddRange(list);
		}
		if (!Directory.Exists(PrintJobLoader.GetJobFolder() + "\\qualavik"))
		{
			return false;
		}
		// New model ids continue after the count of existing qualavik subfolders: with 3
		// subfolders, two new models get ids "4" and "5".
		int num = Directory.GetDirectories(PrintJobLoader.GetJobFolder() + "\\qualavik").Length;
		// The job's model list is rebuilt from scratch so it follows the current workspace
		// contents and order. A job loaded without model infos gets an empty list, so every
		// workspace model is added below as a new one.
		if (PrintJobLoader.GetModelInfos() == null)
		{
			PrintJobLoader.SetModelInfos(new List<ModelInfo>());
		}
		PrintJobLoader.GetJob().models.Clear();
		foreach (StlModel item2 in Workspace.Stls)
		{
			ModelLookup lookup = new ModelLookup();
			lookup.Stl = item2;
			ModificationLookup modification = new ModificationLookup();
			modification.Model = PrintJobLoader.GetModelInfos().FirstOrDefault(lookup.MatchesStl);
			if (modification.Model == null)
			{
				modification.Model = new ModelInfo();
				modification.Model.version = "1";
				modification.Model.name = lookup.Stl.GetName();
				num++;
				modification.Model.id = num.ToString();
				PrintJobLoader.GetModelInfos().Add(modification.Model);
			}
			// The models list and modelUri share one address built from the machine name, the
			// job's ModelId in the port position, and the model id.
			string text = "http://" + PrintJobLoader.GetMachineName() + ":" + PrintJobLoader.GetJob().ModelId + "/models/" + modification.Model.id + "/model";
			PrintJobLoader.GetJob().models.Add(text);
			ModelInfo info = modification.Model;
			info.modelUri = "http://" + PrintJobLoader.GetMachineName() + ":" + PrintJobLoader.GetJob().ModelId + "/models/" + modification.Model.id + "/model";
			info.supportsUri = "http://" + PrintJobLoader.GetMachineName() + ":" + PrintJobLoader.GetJob().ModelId + "/models/" + modification.Model.id + "/supports/contours.bin";
			if (!item2.HasSupports())
			{
				info.supportsUri = null;
			}
			info.volume_mm3 = item2.GetVolume();
			info.surface_mm2 = item2.GetSurfaceArea();
			// A 200 mm³ model with 50 mm³ of supports gets a ratio of 0.25.
			info.supportRatio = item2.GetSupportVolume() / item2.GetVolume();
			if (info.modifications == null)
			{
				info.modifications = new List<AuditRecord>();
			}
			// Each model receives the audit records carrying its name. A removed model has no
			// workspace STL and is never visited here, so its "Models Removed" record is kept only
			// in the job-level modifications.
			info.modifications.AddRange(list.Where(modification.OperationMentionsModel));
		}
		try
		{
			// FileMode.Create replaces any previous data.json, and the whole job object is written
			// as indented JSON, including the models and modifications updated above.
			using (FileStream utf8Json = new FileStream(PrintJobLoader.GetJobFolder() + "\\data.json", FileMode.Create))
			{
				JsonSerializerOptions jsonSerializerOptions = new JsonSerializerOptions();
				jsonSerializerOptions.WriteIndented = true;
				JsonSerializer.Serialize<ExportManifest>(utf8Json, PrintJobLoader.GetJob(), jsonSerializerOptions);
			}
		}
		catch (Exception ex)
		{
			AddResultMessage("[ERROR] Saving json file in project: " + ex.Message + Environment.NewLine);
			return false;
		}
		return true;
	}

	private bool ExportProject()
	{
		// The runner reports its failure to OnProjectExported, whose throw comes out of Start
		// into the catch below.
		ProfileRunner runner = new ProfileRunner(new StatusCallback(OnProjectExported), null, PrintJobLoader.CreateWorkFolder(), false);
		try
		{
			runner.Start(true);
		}
		catch (Exception ex)
		{
			AddResultMessage("[ERROR] Exporting project: " + ex.Message + Environment.NewLine);
			return false;
		}
		return true;
	}

	private static void OnProjectExported(bool failed, string message)
	{
		if (failed)
		{
			throw new IOException(message);
		}
	}

	/// <summary>
	/// Writes one qualavik\&lt;id&gt; folder per workspace STL, finding its info by the name
	/// UpdateManifest used. Two STLs with the same name resolve to the same info and folder. Any
	/// failure ends the whole export and leaves the files already written in place.
	/// </summary>
	private bool ExportModels()
	{
		string text = "";
		int num = 0;
		foreach (StlModel item in Workspace.Stls)
		{
			ModelIdLookup idLookup = new ModelIdLookup();
			idLookup.Stl = item;
			num++;
			// Integer percent of models reached; with 3 models it reports 33, 66 and 100.
			int percent = num * 100 / Workspace.Stls.Count;
			ProgressReporter.ReportPercent(percent, "Processing " + idLookup.Stl.GetName());
			// text always holds the path currently being written, so each error message names the
			// file that failed.
			text = "";
			ModelInfo info = PrintJobLoader.GetModelInfos().FirstOrDefault(idLookup.MatchesStlName);
			try
			{
				string folder = PrintJobLoader.GetJobFolder() + "\\qualavik\\" + info.id;
				text = PrintJobLoader.GetJobFolder() + "\\qualavik\\" + info.id + "\\data.json";
				if (!Directory.Exists(folder))
				{
					Directory.CreateDirectory(folder);
				}
				using FileStream fileStream = new FileStream(text, FileMode.Create);
				JsonSerializerOptions jsonSerializerOptions = new JsonSerializerOptions();
				jsonSerializerOptions.WriteIndented = true;
				JsonSerializer.Serialize<ModelInfo>(fileStream, info, jsonSerializerOptions);
			}
			catch (Exception ex)
			{
				AddResultMessage("[ERROR] Generating Model JSON file: " + text + " - " + ex.Message + Environment.NewLine);
				return false;
			}
			try
			{
				text = PrintJobLoader.GetJobFolder() + "\\qualavik\\" + info.id + "\\model.stl";
				WriteMeshFile(text, idLookup.Stl.GetMeshes());
				// Support meshes are gathered from every support object, and supports.bin is
				// written only when there is at least one.
				List<Mesh2> meshGroup = idLookup.Stl.GetSupportObjects().SelectMany(MeshSelectors.Instance.SelectMeshes).ToList();
				if (meshGroup.Count > 0)
				{
					text = PrintJobLoader.GetJobFolder() + "\\qualavik\\" + info.id + "\\supports.bin";
					WriteMeshFile(text, meshGroup);
				}
			}
			catch (Exception ex2)
			{
				AddResultMessage("[ERROR] Saving binary file: " + text + " - " + ex2.Message + Environment.NewLine);
				return false;
			}
			try
			{
				// A 256 by 256 render limited to this one STL.
				SKBitmap snapshot = AppHost.GetStorage().Canvas.RenderSnapshot(256, 256, true, SKColors.White, false, idLookup.Stl);
				using FileStream stream = new FileStream(PrintJobLoader.GetJobFolder() + "\\qualavik\\" + info.id + "\\snapshot.jpg", FileMode.Create);
				snapshot.Encode(SKEncodedImageFormat.Png, 100).SaveTo(stream);
			}
			catch (Exception ex3)
			{
				AddResultMessage("[Error]: " + ex3.Message + Environment.NewLine);
				return false;
			}
		}
		return true;
	}

	private bool SaveOverviewSnapshot()
	{
		try
		{
			// Renders the whole scene at 800 by 600, with no model passed, into the job folder
			// root.
			SKBitmap snapshot = AppHost.GetStorage().Canvas.RenderSnapshot(800, 600, true, SKColors.White, false, null);
			using FileStream stream = new FileStream(PrintJobLoader.GetJobFolder() + "\\snapshot.jpg", FileMode.Create);
			snapshot.Encode(SKEncodedImageFormat.Png, 100).SaveTo(stream);
		}
		catch (Exception ex)
		{
			AddResultMessage("[Error]: " + ex.Message + Environment.NewLine);
			return false;
		}
		return true;
	}

	/// <summary>
	/// Writes meshes in a binary layout with a 20-byte header: four ASCII bytes, a 32-bit constant,
	/// the value 1, the total vertex count and the total triangle count, all little-endian as
	/// BinaryWriter writes them. Then, for each mesh, come its vertices as three world-space
	/// doubles each, followed by its triangles' three vertex entries as stored.
	/// </summary>
	public void WriteMeshFile(string path, List<Mesh2> meshes)
	{
		using (FileStream stream = new FileStream(path, FileMode.Create))
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(stream))
			{
				binaryWriter.Write(Encoding.ASCII.GetBytes("POST"));
				binaryWriter.Write(305419896);
				binaryWriter.Write((uint)1);
				// CountNormals counts triangles, so num is the triangle total. For example, meshes
				// with 8 and 4 vertices and 12 and 4 triangles give 12 vertices and 16 triangles,
				// written in that order.
				int num = meshes.Sum(MeshSelectors.Instance.CountNormals);
				int num2 = meshes.Sum(MeshSelectors.Instance.CountVertices);
				binaryWriter.Write((uint)num2);
				binaryWriter.Write((uint)num);
				foreach (Mesh2 item in meshes)
				{
					Triangle3[] tris = item.GetTriangles();
					foreach (Vector33 vertex in item.GetVertices())
					{
						// ToWorld converts each vertex, so the file holds world positions rather
						// than mesh-local ones.
						Vector33 position = item.ToWorld(vertex);
						binaryWriter.Write((double)position.X);
						binaryWriter.Write((double)position.Y);
						binaryWriter.Write((double)position.Z);
					}
					foreach (Triangle3 triangle in tris)
					{
						binaryWriter.Write(triangle.Vertices[0]);
						binaryWriter.Write(triangle.Vertices[1]);
						binaryWriter.Write(triangle.Vertices[2]);
					}
				}
			}
		}
	}

	[Serializable]
	private sealed class MeshSelectors
	{
		/// <summary>
		/// Shared instance whose methods serve as LINQ selectors for gathering support meshes and
		/// summing triangle and vertex counts.
		/// </summary>
		public static readonly MeshSelectors Instance = new MeshSelectors();

		internal IEnumerable<Mesh2> SelectMeshes(AttachableBase attachable)
		{
			return attachable.GetMeshes();
		}

		internal int CountNormals(Mesh2 mesh)
		{
			return mesh.GetTriangles().Length;
		}

		internal int CountVertices(Mesh2 mesh)
		{
			return mesh.GetVertices().Length;
		}
	}

	/// <summary>
	/// Matches a model info to a workspace STL by name, so UpdateManifest reuses an existing info
	/// instead of creating a new id.
	/// </summary>
	private sealed class ModelLookup
	{
		public StlModel Stl;

		internal bool MatchesStl(ModelInfo info)
		{
			return info.name == Stl.GetName();
		}
	}

	private sealed class StlFilter
	{
		public StlModel Stl;

		/// <summary>
		/// Calls Equals on info.name, so an info with a null name throws here, whereas the ==
		/// comparisons in the other lookups return false.
		/// </summary>
		internal bool MatchesName(ModelInfo info)
		{
			return info.name.Equals(Stl.GetName());
		}
	}

	private sealed class ModificationLookup
	{
		public ModelInfo Model;

		internal bool OperationMentionsModel(AuditRecord record)
		{
			return record.model == Model.name;
		}
	}

	private sealed class ModelIdLookup
	{
		public StlModel Stl;

		internal bool MatchesStlName(ModelInfo info)
		{
			return info.name == Stl.GetName();
		}
	}

	/// <summary>
	/// Serves the removal check: a model info counts as removed when no workspace STL carries its
	/// name.
	/// </summary>
	private sealed class ModelFilter
	{
		public ModelInfo Model;

		internal bool MatchesModelName(StlModel stl)
		{
			return stl.GetName() == Model.name;
		}
	}
}

[Command("Export to Program as .stl", SettingsCategory.File, "Will export the selected models to a temporary file and then opens a program of choice with these files.\nThis can be used if your printer has a proprietary file format. ", 0)]
internal sealed class ExportToProgramAction : CommandBase
{
	public ExportToProgramAction()
		: base("ctb exporter")
	{
		SetDescription("double click item to select");
		SetToolTip("double click item to select");
		SetIsExpanded(true);
	}

	/// <summary>
	/// After base handling, only an ExportCompletedEventArgs leads to launching its output path;
	/// other event args do nothing more here.
	/// </summary>
	protected override void OnExecute(EventArgs e)
	{
		base.OnExecute(e);
		if (e is ExportCompletedEventArgs)
		{
			ExportCompletedEventArgs args = (ExportCompletedEventArgs)e;
			ProcessLauncher.Launch(args.GetOutputPath().ToString(), null);
		}
	}

	/// <summary>
	/// Builds one preview per file in the navigator's output folder, and a file whose bitmap fails
	/// to load is logged and left out. The item collapses only when the folder lists no files, not
	/// when every load fails.
	/// </summary>
	public override List<PreviewItem> GetCommandItems()
	{
		List<PreviewItem> list = new List<PreviewItem>();
		List<string> files = AppHost.GetNavigator().GetFiles("output");
		foreach (string item in files)
		{
			try
			{
				SKBitmap thumbnail = AppHost.GetNavigator().LoadBitmap(item);
				string text = Path.GetFileName(item);
				PreviewItem previewItem = new PreviewItem();
				previewItem.Thumbnail = thumbnail;
				previewItem.Subtitle = item;
				previewItem.Title = text;
				list.Add(previewItem);
			}
			catch (Exception ex)
			{
				DrawHub.WriteDebug("ctbExporter: paintPicturesBox | " + ex.Message);
			}
		}
		if (files.Count == 0)
		{
			SetIsExpanded(false);
		}
		return list;
	}
}
