/*
 * Defines an abstract base for sliced print-job files that both writes and reads them. The
 * constructors take size, flips and zip settings from a machine, or only the flips from the
 * workspace's current machine. The static Create picks a subclass from a machine's slice format,
 * and OpenFile picks one from a file's extension or from what a folder or archive holds. On
 * export, ExportLayers empties or creates the output folder and reports each layer; Save then
 * writes job files built from the workspace, or the raw streams kept in memory, and can pack the
 * folder into a zip. On import, Load offers each file or zip entry to TryParseFile and keeps the
 * ones it does not parse as name and stream pairs, which WriteStreams can later write back out.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using MiteZa;
using MiteZa.fsettings;
using MiteZa.objects;
using MiteZa.slicer;
using MiteZa.slicer.creationworkshop;
using SkiaSharp;

/// <summary>
/// Subclasses supply the format-specific encoding and layer steps through the abstract members. The
/// shared state is kept in the private fields at the end of the class, reached through get/set
/// pairs and properties.
/// </summary>
public abstract class Annotation : IDisposable
{
	public abstract void EncodeLayers(List<LayerItem> layerItems);

	public abstract void BuildLayers(List<LayerInfo> layerInfos, List<ToolChange> toolChanges, bool flag, Func<bool> isCancelled);

	protected abstract void ReportLayer(int layerIndex);

	public abstract string GetFormatName();

	public abstract void WriteHeader(uint value);

	public abstract bool IsEmptyLayer(uint layerIndex);

	public abstract void EncodeLayerImage(uint layerIndex, Vector2 position);

	public abstract void Finish();

	public abstract void PrepareLayer(int layerIndex);

	public abstract SliceInfo CreateEncoder();

	public abstract void Initialize();

	/// <summary>
	/// The chained constructor runs first, so any flips it copied from the workspace machine are
	/// overwritten here by the given machine's values.
	/// </summary>
	public Annotation(Machine machine, string filePath) : this(filePath)
	{
		this.SetDimensions(new Vector2(machine.SizeX, machine.SizeY));
		this.FlipY = machine.FlipY;
		this.FlipX = machine.FlipX;
		this.SetSliceJobName(machine.SliceJobName);
		this.SetSliceFileName(machine.SliceFileName);
		this.SetMachineName(machine.Name);
		this.Zip = machine.Zip;
		this.ZipExtension = machine.ZipExtension;
		this.DeleteFolderAfterZip = machine.DeleteFolderAfterZip;
	}

	/// <summary>
	/// Flips are taken from the workspace machine only when one exists; otherwise they keep their
	/// default of false.
	/// </summary>
	public Annotation(string filePath)
	{
		this.FilePath = filePath;
		this.SetIsActive(true);
		// Each instance gets a fresh Guid, so two exports to the same path still carry different
		// ids.
		this.SetExportId(Guid.NewGuid());
		this.SetIsLoaded(false);
		this.SetIsCancelled(false);
		if (Workspace.GetMachine() != null)
		{
			this.FlipY = Workspace.GetMachine().FlipY;
			this.FlipX = Workspace.GetMachine().FlipX;
		}
	}

	public Guid GetExportId()
	{
		return this.exportId;
	}

	public void SetExportId(Guid value)
	{
		this.exportId = value;
	}

	public bool GetIsActive()
	{
		return this.isActive;
	}

	public void SetIsActive(bool value)
	{
		this.isActive = value;
	}

	public bool GetIsLoaded()
	{
		return this.isLoaded;
	}

	public void SetIsLoaded(bool value)
	{
		this.isLoaded = value;
	}

	public bool GetIsCancelled()
	{
		return this.isCancelled;
	}

	public void SetIsCancelled(bool value)
	{
		this.isCancelled = value;
	}

	[PropertyGroup("General")]
	public SKColor BackgroundColor
	{
		get
		{
			return this.backgroundColor;
		}
		set
		{
			this.backgroundColor = value;
		}
	}

	[PropertyGroup("DisplayMode")]
	[LocalizedDisplayName("FlipInXDirection")]
	public bool FlipX
	{
		get
		{
			return this.flipX;
		}
		set
		{
			this.flipX = value;
		}
	}

	[PropertyGroup("DisplayMode")]
	[LocalizedDisplayName("FlipInYDirection")]
	public bool FlipY
	{
		get
		{
			return this.flipY;
		}
		set
		{
			this.flipY = value;
		}
	}

	public List<LayerItem> GetLayers()
	{
		return this.layers;
	}

	public void SetLayers(List<LayerItem> value)
	{
		this.layers = value;
	}

	[PropertyGroup("File")]
	public string FilePath
	{
		get
		{
			return this.filePath;
		}
		set
		{
			this.filePath = value;
		}
	}

	[PropertyGroup("File")]
	public string ZipExtension
	{
		get
		{
			return this.zipExtension;
		}
		set
		{
			this.zipExtension = value;
		}
	}

	[PropertyGroup("File")]
	public bool Zip
	{
		get
		{
			return this.zip;
		}
		set
		{
			this.zip = value;
		}
	}

	[PropertyGroup("File")]
	public bool DeleteFolderAfterZip
	{
		get
		{
			return this.deleteFolderAfterZip;
		}
		set
		{
			this.deleteFolderAfterZip = value;
		}
	}

	protected string GetSliceFileName()
	{
		return this.sliceFileName;
	}

	protected void SetSliceFileName(string value)
	{
		this.sliceFileName = value;
	}

	private string GetSliceJobName()
	{
		return this.sliceJobName;
	}

	private void SetSliceJobName(string value)
	{
		this.sliceJobName = value;
	}

	private string GetMachineName()
	{
		return this.machineName;
	}

	private void SetMachineName(string value)
	{
		this.machineName = value;
	}

	public List<MemoryStream> GetFileStreams()
	{
		return this.fileStreams;
	}

	public void SetFileStreams(List<MemoryStream> value)
	{
		this.fileStreams = value;
	}

	public List<string> GetFileNames()
	{
		return this.fileNames;
	}

	public void SetFileNames(List<string> value)
	{
		this.fileNames = value;
	}

	public List<MachineExportFile> GetExportFiles()
	{
		return this.exportFiles;
	}

	public void SetExportFiles(List<MachineExportFile> value)
	{
		this.exportFiles = value;
	}

	public List<SKBitmap> GetBitmaps()
	{
		return this.bitmaps;
	}

	public void SetBitmaps(List<SKBitmap> value)
	{
		this.bitmaps = value;
	}

	public Vector2 GetDimensions()
	{
		return this.dimensions;
	}

	public void SetDimensions(Vector2 value)
	{
		this.dimensions = value;
	}

	public bool GetIsReady()
	{
		return this.isReady;
	}

	public void SetIsReady(bool value)
	{
		this.isReady = value;
	}

	/// <summary>
	/// Marked read-only for property display; Load sets it from the layer list once parsing is
	/// done.
	/// </summary>
	[ReadOnly(true)]
	[PropertyGroup("General")]
	public int LayerCount
	{
		get
		{
			return this.layerCount;
		}
		set
		{
			this.layerCount = value;
		}
	}

	/// <summary>
	/// Returns false without creating anything when the path fails the folder check, or when
	/// zipping is on and the zip path cannot be opened for writing. A failure inside
	/// CreateDirectory is reported through the theme and also gives false. A folder that already
	/// exists passes, because CreateDirectory does nothing in that case.
	/// </summary>
	public virtual bool EnsureDirectory()
	{
		if (!ArgumentQuoter.IsValidFolderPath(this.FilePath))
		{
			return false;
		}
		if (this.Zip && !ArgumentQuoter.CanOpenForWriting(this.GetZipPath()))
		{
			return false;
		}
		try
		{
			Directory.CreateDirectory(this.FilePath);
		}
		catch (Exception ex)
		{
			AppHost.GetTheme().Report(ex, ResourceStrings.FileWriteFailed() + "Full disk or cowardly access.", this.FilePath);
			return false;
		}
		return true;
	}

	/// <summary>
	/// An existing folder is emptied rather than kept, so files from an earlier export cannot end
	/// up among the new output or in the archive that Save builds from the folder's contents.
	/// </summary>
	public virtual void PrepareDirectory()
	{
		bool exists = Directory.Exists(this.FilePath);
		if (exists)
		{
			ArgumentQuoter.EmptyFolder(this.FilePath);
		}
		else
		{
			Directory.CreateDirectory(this.FilePath);
		}
	}

	/// <summary>
	/// Builds one SliceJob from the visible parts and this object's layers, then writes one file
	/// for each of the machine's export-file entries according to its type. After that it may write
	/// a G-code file, then either the CWS configuration or an extra file for certain brands. It
	/// reads the workspace machine and print profile throughout and expects both to be set.
	/// </summary>
	protected virtual void WriteJob()
	{
		// The bounding box of the visible items supplies the X, Y and Z sizes written below in
		// millimetres.
		BoundingBox2 bounds = new BoundingBox2(Workspace.GetVisibleItems(), true);
		SliceJob sliceJob = new SliceJob(Workspace.GetVisibleItems());
		sliceJob.Description = Workspace.GetMachine().SliceJobName;
		// Sums the volumes of the parts that pass IsInSelection and divides by 1000, turning mm³ into mL to
		// match the units below. For example, 25000 mm³ gives 25 mL.
		sliceJob.Volume = Workspace.Parts.Where((StlModel stl) => stl.IsInSelection()).Sum((StlModel stl) => stl.GetVolume()) / 1000f;
		sliceJob.VolumeUnit = "mL";
		sliceJob.DimensionUnit = "mm";
		sliceJob.DimensionX = bounds.GetSize().X;
		sliceJob.DimensionY = bounds.GetSize().Y;
		sliceJob.DimensionZ = bounds.GetSize().Z;
		sliceJob.AmountOfSlices = this.GetLayers().Count;
		sliceJob.PreviewImage = "Preview_Large.png";
		sliceJob.PreviewImage2 = "Preview_Small.png";
		// Only the first LightMask entry's file name is used as the spatial filter; with no such
		// entry the filter is an empty string.
		bool hasLightMask = Workspace.GetMachine().exportfiles.Count((MachineExportFile file) => file.FTypeId == MachineExportFileType.LightMask) > 0;
		if (hasLightMask)
		{
			sliceJob.SpatialFilter = Workspace.GetMachine().exportfiles.First((MachineExportFile file) => file.FTypeId == MachineExportFileType.LightMask).FFileName;
		}
		else
		{
			sliceJob.SpatialFilter = string.Empty;
		}
		sliceJob.Machine = Workspace.GetMachine().Name;
		sliceJob.Slices = new List<Slice>();
		// One Slice per layer, in layer order. The "0.00###" format keeps two to five decimals, so
		// 0.1 becomes "0.10" and 0.0375 stays "0.0375".
		for (int i = 0; i < this.GetLayers().Count; i++)
		{
			Slice item = new Slice
			{
				filename = this.GetLayers()[i].GetOutputName(),
				layerheight = this.GetLayers()[i].GetExtentMillis().ToString("0.00###")
			};
			// When the layer builder is an AdaptiveLayerSlicer, its per-item SizeZ replaces the
			// layer's own height, but only for indices below the builder's count.
			bool hasAdaptiveHeight = Workspace.GetLayerBuilder() != null && Workspace.GetLayerBuilder() is AdaptiveLayerSlicer && Workspace.GetLayerBuilder().GetCount() > i;
			if (hasAdaptiveHeight)
			{
				item.layerheight = Workspace.GetLayerBuilder().GetItemAt(i).SizeZ.ToString("0.00###");
			}
			// The white pixel count is set only for layers that are ExportWriterBase instances;
			// the other slices keep the field's default.
			bool isWriter = this.GetLayers()[i] is ExportWriterBase;
			if (isWriter)
			{
				item.white_pixel_count = ((ExportWriterBase)this.GetLayers()[i]).UsedCount;
			}
			sliceJob.Slices.Add(item);
		}
		int fileIndex = 0;
		foreach (MachineExportFile exportFile in Workspace.GetMachine().exportfiles)
		{
			// A name holding a forward slash points into a subfolder, which is created first so
			// that the writers below can open the path.
			bool inSubfolder = exportFile.FFileName.Contains("/");
			if (inSubfolder)
			{
				string directoryName = Path.GetDirectoryName(this.FilePath + "/" + exportFile.FFileName);
				bool missingDirectory = !Directory.Exists(directoryName);
				if (missingDirectory)
				{
					Directory.CreateDirectory(directoryName);
				}
			}
			// Progress is counted over the export-file list. fileIndex goes up at the end of every
			// pass, whatever the entry's type.
			ProgressReporter.ReportStep(fileIndex, Workspace.GetMachine().exportfiles.Count, ResourceStrings.WritingText() + ": " + exportFile.FFileName + StringTable.GetString(-1394822918));
			bool isSlices = exportFile.FTypeId == MachineExportFileType.JobXml;
			// The job is saved only after the loop above has filled Slices, so the saved file
			// lists every layer.
			if (isSlices)
			{
				sliceJob.Save(this.FilePath + "/" + exportFile.FFileName);
			}
			else
			{
				bool isLightMask = exportFile.FTypeId == MachineExportFileType.LightMask;
				if (isLightMask)
				{
					// The light mask is copied only when the machine's custom path exists;
					// otherwise nothing is written for this entry. File.Copy with two arguments
					// throws if the target already exists, so this relies on the folder being
					// emptied first, as ExportLayers does through PrepareDirectory.
					bool lightMaskExists = File.Exists(Workspace.GetMachine().LightMaskCustomPath);
					if (lightMaskExists)
					{
						File.Copy(Workspace.GetMachine().LightMaskCustomPath, this.FilePath + "/" + exportFile.FFileName);
					}
				}
				else
				{
					bool isProfileXml = exportFile.FTypeId == MachineExportFileType.MachineAndPrintProfileXml;
					if (isProfileXml)
					{
						Workspace.GetPrintProfile().SaveToXml(this.FilePath + "/" + exportFile.FFileName);
					}
					else
					{
						bool isMachineXml = exportFile.FTypeId == MachineExportFileType.MachineXml;
						if (isMachineXml)
						{
							Workspace.GetMachine().Export(this.FilePath + "/" + exportFile.FFileName);
						}
						else
						{
							bool isPreviewPng = exportFile.FTypeId == MachineExportFileType.PreviewPng;
							if (isPreviewPng)
							{
								// Save calls WriteJob only when the slice cache is a SliceService,
								// so this cast matches that check.
								SliceService sliceService = (SliceService)Workspace.GetSliceCache();
								bool transparentBackground = exportFile.FPreviewTransparentBg;
								// The transparent-background flag selects the watermark preview
								// over the plain one. Both are fitted to the entry's width and
								// height and written as PNG.
								if (transparentBackground)
								{
									SKBitmap watermarkPreview = DrawingHelpers.FitBitmapToSize(sliceService.WatermarkPreview, exportFile.FPreviewWidth, exportFile.FPreviewHeight);
									using (FileStream fileStream = new FileStream(this.FilePath + "/" + exportFile.FFileName, FileMode.OpenOrCreate))
									{
										watermarkPreview.Encode(SKEncodedImageFormat.Png, 100).SaveTo(fileStream);
									}
								}
								else
								{
									SKBitmap plainPreview = DrawingHelpers.FitBitmapToSize(sliceService.PlainPreview, exportFile.FPreviewWidth, exportFile.FPreviewHeight);
									using (FileStream fileStream2 = new FileStream(this.FilePath + "/" + exportFile.FFileName, FileMode.OpenOrCreate))
									{
										plainPreview.Encode(SKEncodedImageFormat.Png, 100).SaveTo(fileStream2);
									}
								}
							}
							else
							{
								// The thumbnail preview is written at its own size, with no
								// fitting to the entry's width and height.
								bool isTopView = exportFile.FTypeId == MachineExportFileType.TopViewWithNames;
								if (isTopView)
								{
									SliceService sliceService2 = (SliceService)Workspace.GetSliceCache();
									using (FileStream fileStream3 = new FileStream(this.FilePath + "/" + exportFile.FFileName, FileMode.OpenOrCreate))
									{
										sliceService2.ThumbnailPreview.Encode(SKEncodedImageFormat.Png, 100).SaveTo(fileStream3);
									}
								}
								else
								{
									bool isTextFile = exportFile.FTypeId == MachineExportFileType.TextFile;
									if (isTextFile)
									{
										// Machine placeholders are expanded before profile ones,
										// and then $ActiveLayer$ becomes LayerCount rather than
										// the layer list's count. For example,
										// "layers=$ActiveLayer$" with LayerCount 120 gives
										// "layers=120".
										string text = exportFile.FFileContent;
										text = Workspace.GetMachine().ExpandPlaceholders(text);
										text = Workspace.GetPrintProfile().ExpandPlaceholders(text);
										text = text.Replace("$ActiveLayer$", this.LayerCount.ToString());
										File.WriteAllText(this.FilePath + "/" + exportFile.FFileName, text);
									}
									else
									{
										bool isPartStls = exportFile.FTypeId == MachineExportFileType.PartStls;
										if (isPartStls)
										{
											// The STL exporter is given the job folder itself, so
											// the entry's file name only matters for the subfolder
											// step above.
											new StlExporter(null, null, this.FilePath, Workspace.GetSettings().ExportStlSettings, false, Workspace.GetVisibleItems(), Workspace.GetVisibleLinkedCopies()).Start(true);
										}
									}
								}
							}
						}
					}
				}
			}
			fileIndex++;
		}
		// A separate G-code file is written only when the machine asks for it and the format is
		// not CWS; CWS writes its own G-code further down.
		bool exportGcode = Workspace.GetMachine().GCodeExportForDlp && Workspace.GetMachine().SliceFormatId != SliceFormat.CWS;
		if (exportGcode)
		{
			ProgressReporter.ReportStep(fileIndex, Workspace.GetMachine().exportfiles.Count, ResourceStrings.WritingText() + ": " + Workspace.GetMachine().GcodeFilename + StringTable.GetString(-1394822918));
			GCodeWriter gcodeWriter = new GCodeWriter(false);
			// A failed validation only adds a result message; the G-code file is still written.
			bool invalidGcode = !gcodeWriter.ParseAndValidate(Workspace.GetMachine().GCodeStart, Workspace.GetMachine().GCodeLayer, Workspace.GetMachine().GCodeEnd);
			if (invalidGcode)
			{
				((SliceService)Workspace.GetSliceCache()).AddResultMessage("Internal  [1598] : Empty  " + ResourceStrings.LayerText());
			}
			gcodeWriter.WriteGCodeFile(this.FilePath + "/" + Workspace.GetMachine().GcodeFilename, sliceJob, Workspace.GetMachine(), Workspace.GetPrintProfile());
		}
		// For CWS, the build config and the manifest are saved in the folder root, and the G-code
		// goes to gcode/build_file.gcode, whose folder is created just before it is written.
		bool isCws = Workspace.GetMachine().SliceFormatId == SliceFormat.CWS;
		if (isCws)
		{
			ProgressReporter.ReportStep(fileIndex, Workspace.GetMachine().exportfiles.Count, ResourceStrings.WritingText() + ": " + "Create CWS build config");
			SliceBuildConfig sliceBuildConfig = new SliceBuildConfig(Workspace.GetPrintProfile(), Workspace.GetMachine());
			sliceBuildConfig.Save(this.FilePath + "/");
			manifest manifest = new manifest(sliceJob);
			manifest.Save(this.FilePath + "/");
			GCodeWriter cwsGcodeWriter = new GCodeWriter(true);
			string gcodeFile = "gcode/build_file.gcode";
			bool invalidCwsGcode = !cwsGcodeWriter.ParseAndValidate(Workspace.GetMachine().GCodeStart, Workspace.GetMachine().GCodeLayer, Workspace.GetMachine().GCodeEnd);
			if (invalidCwsGcode)
			{
				((SliceService)Workspace.GetSliceCache()).AddResultMessage("Internal  [1598] : Empty  " + ResourceStrings.LayerText());
			}
			Directory.CreateDirectory(Path.GetDirectoryName(this.FilePath + "/" + gcodeFile));
			cwsGcodeWriter.WriteGCodeFile(this.FilePath + "/" + gcodeFile, sliceJob, Workspace.GetMachine(), Workspace.GetPrintProfile(), new SliceBuildConfig(Workspace.GetPrintProfile(), Workspace.GetMachine()));
		}
		else
		{
			// Three brand values get an extra .msvs file named after the output folder with its
			// underscores removed. For example, folder "my_job" gives "my_job/myjob.msvs". Any
			// older copy is deleted first.
			bool writesMsvs = RenderDefaults.GetBrand() == WhiteLabel.Rensalix || RenderDefaults.GetBrand() == WhiteLabel.Sybelix || RenderDefaults.GetBrand() == WhiteLabel.Ixvetix;
			if (writesMsvs)
			{
				MachineExporter machineExporter = new MachineExporter();
				string msvsPath = this.FilePath + "/" + new DirectoryInfo(this.FilePath + "/").Name.Replace("_", string.Empty) + ".msvs";
				bool msvsExists = File.Exists(msvsPath);
				if (msvsExists)
				{
					File.Delete(msvsPath);
				}
				using (Stream stream = File.Create(msvsPath))
				{
					machineExporter.WriteExport(stream, Workspace.GetPrintProfile(), Workspace.GetMachine(), sliceJob);
				}
			}
			else
			{
				// Three other brand values get a job.xml written from the profile and machine;
				// every remaining brand gets no extra file.
				bool writesJobXml = RenderDefaults.GetBrand() == WhiteLabel.CalveDor || RenderDefaults.GetBrand() == WhiteLabel.AlbeRio || RenderDefaults.GetBrand() == WhiteLabel.CylaTec;
				if (writesJobXml)
				{
					string jobXmlPath = this.FilePath + "/job.xml";
					PrintProfileWriter profileWriter = new PrintProfileWriter();
					using (Stream stream2 = File.Create(jobXmlPath))
					{
						profileWriter.WriteProfile(stream2, Workspace.GetPrintProfile(), Workspace.GetMachine());
					}
				}
			}
		}
	}

	/// <summary>
	/// Writes each kept stream to its paired name under FilePath. Nothing is written when the two
	/// lists differ in length, since the pairing by index would no longer hold.
	/// </summary>
	public virtual void WriteStreams()
	{
		bool countMismatch = this.GetFileNames().Count != this.GetFileStreams().Count;
		if (!countMismatch)
		{
			int index = 0;
			string baseFolder = Path.GetFullPath(this.FilePath + "/");
			foreach (MemoryStream memoryStream in this.GetFileStreams())
			{
				// GetFullPath resolves ".." segments, so a name such as "../x.png" resolves
				// outside the folder and fails the check below. The index still advances on a skip
				// so the later names stay paired with their streams.
				string targetPath = Path.GetFullPath(this.FilePath + "/" + this.GetFileNames()[index]);
				if (!Annotation.IsInsideFolder(baseFolder, targetPath))
				{
					index++;
					continue;
				}
				Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
				using (FileStream fileStream = new FileStream(targetPath, FileMode.Create))
				{
					// The position is rewound before the copy so the whole buffer is written, and
					// again after it so the same stream can be written or read once more.
					memoryStream.Position = 0L;
					memoryStream.CopyTo(fileStream);
					memoryStream.Position = 0L;
				}
				index++;
			}
		}
	}

	/// <summary>
	/// Adding a trailing separator keeps a sibling such as "C:\jobs2\a.png" from matching base
	/// "C:\jobs"; the length test rejects the folder itself. The comparison ignores case, so
	/// "C:\Jobs\a.png" counts as inside "C:\jobs\".
	/// </summary>
	private static bool IsInsideFolder(string baseFolder, string targetPath)
	{
		string prefix = baseFolder;
		if (!prefix.EndsWith(Path.DirectorySeparatorChar.ToString()) && !prefix.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
		{
			prefix += Path.DirectorySeparatorChar;
		}
		return targetPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) && targetPath.Length > prefix.Length;
	}

	/// <summary>
	/// All dots are removed from the extension before one is added, so FilePath "C:\out\job" with
	/// ZipExtension ".cws" or "cws" both give "C:\out\job.cws".
	/// </summary>
	public string GetZipPath()
	{
		return this.FilePath + "." + this.ZipExtension.Replace(".", string.Empty);
	}

	/// <summary>
	/// The source of the folder's files depends on the slice cache: with a SliceService the job is
	/// rebuilt from the workspace; otherwise the streams kept by Load are written out. Zipping then
	/// packs whatever is in the folder on disk.
	/// </summary>
	public virtual void Save()
	{
		bool hasSliceService = Workspace.GetSliceCache() != null && Workspace.GetSliceCache() is SliceService;
		if (hasSliceService)
		{
			this.WriteJob();
		}
		else
		{
			this.WriteStreams();
		}
		bool zipOutput = this.Zip;
		if (zipOutput)
		{
			string zipPath = this.GetZipPath();
			bool zipExists = File.Exists(zipPath);
			if (zipExists)
			{
				File.Delete(zipPath);
			}
			// The subfolders are read too (a CWS job's layers and G-code lie in two). Entries are
			// added in descending natural order, so "10" sorts next to "9" rather than after "1".
			string[] files = Directory.GetFiles(this.FilePath, "*", SearchOption.AllDirectories).OrderByDescending((string file) => file, new NaturalOrderComparer<string>(true)).ToArray<string>();
			using (FileStream fileStream = new FileStream(zipPath, FileMode.Create))
			{
				using (ZipArchive zipArchive = new ZipArchive(fileStream, ZipArchiveMode.Create, false))
				{
					for (int i = 0; i < files.Length; i++)
					{
						// An entry keeps only its immediate parent folder's name when that differs
						// from the root's name. For example, root "job" and file
						// "job/gcode/build_file.gcode" give entry "gcode/build_file.gcode"; a file
						// in the root gives just its file name.
						DirectoryInfo rootDirectory = new DirectoryInfo(this.FilePath);
						DirectoryInfo fileDirectory = new DirectoryInfo(Path.GetDirectoryName(files[i]));
						string entryFolder = string.Empty;
						bool inSubfolder = !rootDirectory.Name.Equals(fileDirectory.Name);
						if (inSubfolder)
						{
							entryFolder = fileDirectory.Name + "/";
						}
						string fileName = Path.GetFileName(files[i]);
						zipArchive.CreateEntryFromFile(files[i], entryFolder + fileName);
						ProgressReporter.ReportStep(i, files.Length, ResourceStrings.Packing() + ": " + this.ZipExtension + StringTable.GetString(-1394822918));
					}
				}
			}
			// Errors while deleting the folder are swallowed, so the archive stands even if the
			// folder remains.
			bool deleteFolder = this.DeleteFolderAfterZip;
			if (deleteFolder)
			{
				try
				{
					Directory.Delete(this.FilePath, true);
				}
				catch (Exception)
				{
				}
			}
		}
	}

	/// <summary>
	/// Cancellation is checked before each layer and returns without calling Save, leaving the
	/// prepared folder as it stands. Percent is layerIndex * 100 / count, so layer 50 of 200
	/// reports 25. With no layers the loop never divides, and Save still runs.
	/// </summary>
	public virtual void ExportLayers(Func<bool> isCancelled)
	{
		this.PrepareDirectory();
		for (int layerIndex = 0; layerIndex < this.GetLayers().Count; layerIndex++)
		{
			bool cancelled = isCancelled.Invoke();
			if (cancelled)
			{
				return;
			}
			this.ReportLayer(layerIndex);
			int percent = layerIndex * 100 / this.GetLayers().Count;
			string[] array = new string[7];
			array[0] = ResourceStrings.WritingText();
			array[1] = ": Page ";
			array[2] = layerIndex.ToString();
			array[3] = "/";
			array[4] = this.GetLayers().Count.ToString();
			array[5] = " @ thickness ";
			array[6] = ResourceStrings.UnknownText();
			ProgressReporter.ReportPercent(percent, string.Concat(array));
		}
		this.Save();
	}

	/// <summary>
	/// A fixed name from the string table is used for one brand value when a job folder is set.
	/// Otherwise the machine's job-name template has its placeholders replaced. For example,
	/// "%%machineName%%_%%layerCount%%" with 250 layers gives the cleaned machine name followed by
	/// "_250".
	/// </summary>
	public static string FormatJobName(PrintProfile profile, Machine machine, int layerCount)
	{
		bool useFixedName = RenderDefaults.GetBrand() == WhiteLabel.DordaNor && !string.IsNullOrEmpty(PrintJobLoader.GetJobFolder());
		string result;
		if (useFixedName)
		{
			result = StringTable.GetString(-1394807163);
		}
		else
		{
			string text = machine.SliceJobName;
			text = text.Replace("%%layerCount%%", layerCount.ToString());
			text = text.Replace("%%machineName%%", PointConverter.CleanName(machine.Name));
			text = text.Replace("%%thick%%", profile.LayerThickness.ToString());
			// %%sizeX%% comes from the workspace machine's build volume rather than the machine
			// passed in, rounded to a whole number.
			text = text.Replace("%%sizeX%%", Workspace.GetMachine().GetBuildVolume().X.ToString("0"));
			text = text.Replace("%%date%%", DateTime.Now.Date.ToString("yyMMdd"));
			// %%partName1%% is replaced only when a visible part exists, using the first one's
			// name without ".stl"; otherwise the placeholder stays in the text.
			bool hasParts = Enumerable.Count<StlModel>(Workspace.GetVisibleItems()) > 0;
			if (hasParts)
			{
				text = text.Replace("%%partName1%%", Enumerable.First<StlModel>(Workspace.GetVisibleItems()).GetObjectName().Replace(".stl", string.Empty));
			}
			result = text;
		}
		return result;
	}

	/// <summary>
	/// Only layerNumber is used. For CWS it is taken as one-based and written zero-based with four
	/// digits, so layer 1 gives "/local/JobFile_Slice_0_Layer_0000.png". Other formats get the
	/// fixed string from the table.
	/// </summary>
	public string GetLayerLabel(int layerNumber, float layerHeight, int layerCount, string name)
	{
		string label = StringTable.GetString(-1394807206);
		if (Workspace.GetMachine().SliceFormatId == SliceFormat.CWS)
		{
			label = "/local/JobFile_Slice_0_Layer_" + (layerNumber - 1).ToString("0000") + ".png";
		}
		return label;
	}

	/// <summary>
	/// The zip branch reads entries in archive order, and the folder branch reads top-level files
	/// only. Cancellation returns at once, skipping OnLoaded and the LayerCount update.
	/// </summary>
	public virtual void Load(Func<bool> isCancelled)
	{
		ProgressReporter.ReportStep(0, 0, ResourceStrings.Extracting());
		bool isZip = this.Zip;
		if (isZip)
		{
			using (ZipArchive zipArchive = ZipFile.OpenRead(this.FilePath))
			{
				int entryIndex = 0;
				foreach (ZipArchiveEntry zipArchiveEntry in zipArchive.Entries)
				{
					bool cancelled = isCancelled.Invoke();
					if (cancelled)
					{
						return;
					}
					ProgressReporter.ReportStep(entryIndex, zipArchive.Entries.Count, ResourceStrings.Extracting());
					using (Stream stream = zipArchiveEntry.Open())
					{
						// TryParseFile gets the first chance at each file. CopyTo in AddFile
						// starts at the stream's current position, so a subclass that reads part
						// of a stream and then returns false leaves only the rest to be kept.
						bool notParsed = !this.TryParseFile(stream, zipArchiveEntry.FullName);
						if (notParsed)
						{
							this.AddFile(stream, zipArchiveEntry.FullName);
						}
					}
					entryIndex++;
				}
			}
			// Removes the extension and its dot from the path, so "C:\jobs\a.cws" with
			// ZipExtension "cws" becomes "C:\jobs\a". This needs the extension stored without its
			// dot, as OpenFile stores it.
			this.FilePath = this.FilePath.Substring(0, this.FilePath.Length - this.ZipExtension.Length - 1);
		}
		else
		{
			string[] files = Directory.GetFiles(this.FilePath);
			for (int i = 0; i < files.Length; i++)
			{
				bool cancelled2 = isCancelled.Invoke();
				if (cancelled2)
				{
					return;
				}
				using (FileStream fileStream = new FileStream(files[i], FileMode.Open, FileAccess.Read))
				{
					bool notParsed2 = !this.TryParseFile(fileStream, Path.GetFileName(files[i]));
					if (notParsed2)
					{
						this.AddFile(fileStream, Path.GetFileName(files[i]));
					}
				}
				ProgressReporter.ReportStep(i, files.Length, ResourceStrings.Extracting());
			}
		}
		this.OnLoaded();
		// Counted after OnLoaded so that layers a subclass adds there are included.
		this.LayerCount = this.GetLayers().Count;
	}

	protected virtual void OnLoaded()
	{
	}

	/// <summary>
	/// The whole remaining stream is copied into a new MemoryStream, and the name is appended at
	/// the same index in the other list. WriteStreams depends on that pairing.
	/// </summary>
	public virtual void AddFile(Stream stream, string fileName)
	{
		MemoryStream value = new MemoryStream();
		stream.CopyTo(value);
		this.GetFileStreams().Add(value);
		this.GetFileNames().Add(fileName);
	}

	/// <summary>
	/// The base parses nothing, so every file is kept raw unless a subclass claims it.
	/// </summary>
	public virtual bool TryParseFile(Stream stream, string fileName)
	{
		return false;
	}

	/// <summary>
	/// A folder, or any path the dxf check accepts, is inspected by counting the extensions of its
	/// entries; any other path is matched by its own extension. Zip entry names have '/' turned
	/// into '\' before their extensions are taken.
	/// </summary>
	public static Annotation OpenFile(string path, bool isFolder)
	{
		bool isContainer = isFolder || ArgumentQuoter.dxf(path);
		Annotation result;
		if (isContainer)
		{
			bool fromZip = false;
			string zipExtension = null;
			List<string> entryNames = new List<string>();
			Dictionary<string, int> extensionCounts = new Dictionary<string, int>();
			bool isArchive = ArgumentQuoter.dxf(path);
			if (isArchive)
			{
				using (ZipArchive zipArchive = ZipFile.OpenRead(path))
				{
					foreach (ZipArchiveEntry zipArchiveEntry in zipArchive.Entries)
					{
						entryNames.Add(zipArchiveEntry.FullName.Replace('/', '\\'));
					}
				}
				fromZip = true;
				zipExtension = ArgumentQuoter.GetExtension(path);
			}
			else
			{
				entryNames.AddRange(Directory.GetFiles(path));
			}
			foreach (string entryName in entryNames)
			{
				string extension = ArgumentQuoter.GetExtension(entryName);
				bool isNewExtension = !extensionCounts.ContainsKey(extension);
				if (isNewExtension)
				{
					extensionCounts.Add(extension, 1);
				}
				else
				{
					extensionCounts[extension]++;
				}
			}
			Annotation annotation = null;
			// The checks run in a fixed order, and the first hit decides the type: a .cws archive,
			// then dlpinf or imageinf (both give null), .msvs, .tiff1, more than four .png files,
			// and kphz (null). For example, a folder with four PNGs gives null and one with five
			// gives LayerImageWriter.
			bool isCws = !string.IsNullOrEmpty(zipExtension) && zipExtension.Equals(".cws");
			if (isCws)
			{
				annotation = new CwsImageWriter(path);
			}
			else
			{
				bool hasDlpInfo = extensionCounts.ContainsKey("dlpinf");
				if (hasDlpInfo)
				{
					annotation = null;
				}
				else
				{
					bool hasImageInfo = extensionCounts.ContainsKey("imageinf");
					if (hasImageInfo)
					{
						annotation = null;
					}
					else
					{
						bool hasMsvs = extensionCounts.ContainsKey(".msvs");
						if (hasMsvs)
						{
							annotation = new LayerImageWriter(path);
						}
						else
						{
							bool hasTiff = extensionCounts.ContainsKey(".tiff1");
							if (hasTiff)
							{
								annotation = new TiffImageWriter(path);
							}
							else
							{
								bool hasPngSeries = extensionCounts.ContainsKey(".png") && extensionCounts[".png"] > 4;
								if (hasPngSeries)
								{
									annotation = new LayerImageWriter(path);
								}
								else
								{
									bool hasKphz = extensionCounts.ContainsKey("kphz");
									if (hasKphz)
									{
										annotation = null;
									}
								}
							}
						}
					}
				}
			}
			// Zip settings are copied only when a type was found for an archive; the extension
			// goes without its dot, as a machine's does, which Load and the export cut off.
			bool markAsZip = fromZip && annotation != null;
			if (markAsZip)
			{
				annotation.Zip = true;
				annotation.ZipExtension = zipExtension.TrimStart('.');
			}
			result = annotation;
		}
		else
		{
			string fileExtension = ArgumentQuoter.GetExtension(path);
			// Extensions are compared with plain Equals, which is case-sensitive, so ".photonS"
			// and ".photons" are listed separately. An extension not listed gives null.
			bool isCbddlp = fileExtension.Equals(".cbddlp") || fileExtension.Equals(".ctb");
			if (isCbddlp)
			{
				int version = 0;
				using (FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read))
				{
					using (BinaryReader binaryReader = new BinaryReader(fileStream))
					{
						// The first 32-bit value is skipped. The second (little-endian, as
						// BinaryReader reads) decides the type: above 2 gives CtbSdkFile, otherwise
						// PrintJobFile.
						binaryReader.ReadInt32();
						version = binaryReader.ReadInt32();
					}
				}
				bool isSdkVersion = version > 2;
				if (isSdkVersion)
				{
					return new CtbSdkFile(path);
				}
				return new PrintJobFile(path);
			}
			else
			{
				bool isDlp = fileExtension.Equals(".dlp") || fileExtension.Equals(".phz");
				if (isDlp)
				{
					result = new SlicedPrintFile(path);
				}
				else
				{
					bool isCbddlpx = fileExtension.Equals(".cbddlpx") || fileExtension.Equals(".cxdlp");
					if (isCbddlpx)
					{
						result = new BitmapFontFile(path);
					}
					else
					{
						bool isCbddlpw = fileExtension.Equals(".cbddlpw") || fileExtension.Equals(".3wn");
						if (isCbddlpw)
						{
							result = new LayerFileExporter(path);
						}
						else
						{
							bool isPhoton = fileExtension.Equals(".photon");
							if (isPhoton)
							{
								result = new SliceFileFormat(path);
							}
							else
							{
								bool isPhotonS = fileExtension.Equals(".photonS") || fileExtension.Equals(".photons");
								if (isPhotonS)
								{
									result = new PrintLayer(path);
								}
								else
								{
									bool isPws = fileExtension.Equals(".pws");
									if (isPws)
									{
										result = new FrameRecord(path);
									}
									else
									{
										bool isImageFormat = fileExtension.Equals(".pw0") || fileExtension.Equals(".pwms") || fileExtension.Equals(".pwmo") || fileExtension.Equals(".cdlp") || fileExtension.Equals(".dlps") || fileExtension.Equals(".pwmb") || fileExtension.Equals(".m3d") || fileExtension.Equals(".pwmx") || fileExtension.Equals(".pwma") || fileExtension.Equals(".pmsq");
										if (isImageFormat)
										{
											result = new ImageDocument(path);
										}
										else
										{
											result = null;
										}
									}
								}
							}
						}
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// A missing preview is replaced by a new blank 1027 by 768 bitmap, so every subclass
	/// constructor receives one. A slice format not matched below leaves the result null. The PNG
	/// formats and CHF both map to LayerImageWriter.
	/// </summary>
	public static Annotation Create(string path, Machine machine, PrintProfile profile, SKBitmap preview, int layerCount, float layerHeight)
	{
		Annotation result = null;
		bool noPreview = preview == null;
		if (noPreview)
		{
			preview = new SKBitmap(1027, 768, false);
		}
		bool isCtb = machine.SliceFormatId == SliceFormat.CTB;
		if (isCtb)
		{
			result = new PrintJobFile(2, path, machine, profile, preview, layerCount, layerHeight);
		}
		else
		{
			bool isCxdlp = machine.SliceFormatId == SliceFormat.CXDLP;
			if (isCxdlp)
			{
				result = new BitmapFontFile(path, machine, profile, preview, layerCount, layerHeight);
			}
			else
			{
				bool isCtbSdk = machine.SliceFormatId == SliceFormat.CTBSdk;
				if (isCtbSdk)
				{
					result = new CtbSdkFile(path, machine, profile, preview, layerCount, layerHeight);
				}
				else
				{
					bool isPng = machine.SliceFormatId == SliceFormat.Png8 || machine.SliceFormatId == SliceFormat.Png24 || machine.SliceFormatId == SliceFormat.Png32 || machine.SliceFormatId == SliceFormat.Png24_MonoScreenXDir;
					if (isPng)
					{
						result = new LayerImageWriter(path, machine, profile, preview, layerCount, layerHeight);
					}
					else
					{
						bool isCws = machine.SliceFormatId == SliceFormat.CWS;
						if (isCws)
						{
							result = new CwsImageWriter(path, machine, profile, preview, layerCount, layerHeight);
						}
						else
						{
							bool is3wn = machine.SliceFormatId == SliceFormat._3wn;
							if (is3wn)
							{
								result = new LayerFileExporter(path, machine, profile, preview, layerCount, layerHeight);
							}
							else
							{
								bool isPhoton = machine.SliceFormatId == SliceFormat.Photon || machine.SliceFormatId == SliceFormat.Photon_V2 || machine.SliceFormatId == SliceFormat.Cbddlp || machine.SliceFormatId == SliceFormat.Cbddlp_V2;
								if (isPhoton)
								{
									result = new SliceFileFormat(path, machine, profile, preview, layerCount, layerHeight);
								}
								else
								{
									bool isPhotonS = machine.SliceFormatId == SliceFormat.PhotonS;
									if (isPhotonS)
									{
										result = new PrintLayer(path, machine, profile, preview, layerCount, layerHeight);
									}
									else
									{
										bool isPws = machine.SliceFormatId == SliceFormat.PWS;
										if (isPws)
										{
											result = new FrameRecord(path, machine, profile, preview, layerCount, layerHeight);
										}
										else
										{
											bool isImageFormat = machine.SliceFormatId == SliceFormat.PW0 || machine.SliceFormatId == SliceFormat.PWMS || machine.SliceFormatId == SliceFormat.PWMO || machine.SliceFormatId == SliceFormat.PMSQ || machine.SliceFormatId == SliceFormat.PWMA || machine.SliceFormatId == SliceFormat.PWMB || machine.SliceFormatId == SliceFormat.PWMX;
											if (isImageFormat)
											{
												result = new ImageDocument(path, machine, profile, preview, layerCount, layerHeight);
											}
											else
											{
												bool isSonicMini = machine.SliceFormatId == SliceFormat.PHZ_SonicMini;
												if (isSonicMini)
												{
													result = new SlicedPrintFile(path, machine, profile, preview, layerCount, layerHeight);
												}
												else
												{
													bool isSlc = machine.SliceFormatId == SliceFormat.Slc;
													if (isSlc)
													{
														result = new SupportExportTask(path, machine, profile, preview, layerCount, layerHeight);
													}
													else
													{
														bool isSvg = machine.SliceFormatId == SliceFormat.Svg;
														if (isSvg)
														{
															result = new SvgExportJob(path, machine, profile, preview, layerCount, layerHeight);
														}
														else
														{
															bool isGcode = machine.SliceFormatId == SliceFormat.GCode_SLA;
															if (isGcode)
															{
																result = new GcodeExporter(path, machine, profile, preview, layerCount, layerHeight);
															}
															else
															{
																bool isTiff = machine.SliceFormatId == SliceFormat.Tiff1 || machine.SliceFormatId == SliceFormat.Tiff1_Reversed;
																if (isTiff)
																{
																	result = new TiffImageWriter(path, machine, profile, preview, layerCount, layerHeight);
																}
																else
																{
																	bool isChf = machine.SliceFormatId == SliceFormat.CHF;
																	if (isChf)
																	{
																		result = new LayerImageWriter(path, machine, profile, preview, layerCount, layerHeight);
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Each bitmap is disposed and the list is then cleared, so a second call finds nothing to
	/// dispose.
	/// </summary>
	public void Dispose()
	{
		foreach (SKBitmap bitmap in this.GetBitmaps())
		{
			bitmap.Dispose();
		}
		this.GetBitmaps().Clear();
	}

	private Guid exportId;

	/// <summary>
	/// Starts true, and the constructor sets it again.
	/// </summary>
	private bool isActive = true;

	private bool isLoaded;

	private bool isCancelled;

	private SKColor backgroundColor = SKColors.White;

	private bool flipX;

	private bool flipY;

	/// <summary>
	/// The layer list that ExportLayers walks, WriteJob turns into slices and Load counts.
	/// </summary>
	private List<LayerItem> layers = new List<LayerItem>();

	private string filePath;

	private string zipExtension;

	private bool zip;

	private bool deleteFolderAfterZip;

	private string sliceFileName;

	private string sliceJobName;

	private string machineName;

	/// <summary>
	/// Holds the raw streams for files Load did not parse; each stream is paired by index with a
	/// name in fileNames.
	/// </summary>
	private List<MemoryStream> fileStreams = new List<MemoryStream>();

	private List<string> fileNames = new List<string>();

	private List<MachineExportFile> exportFiles = new List<MachineExportFile>();

	/// <summary>
	/// The bitmaps that Dispose releases.
	/// </summary>
	private List<SKBitmap> bitmaps = new List<SKBitmap>();

	private Vector2 dimensions;

	private bool isReady;

	private int layerCount;

	public MapData device;
}
