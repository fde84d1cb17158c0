/*
 * Repairs the first mesh of each given model, either through a remote web service or through a
 * helper executable run locally, and gathers the results in a RepairResult as one command of
 * TrackControllers plus text lines. Run checks mesh sizes first, then for each model prepares or
 * uploads the mesh, polls for status into the shared checkResponse, and on success reads or
 * downloads the repaired mesh. The upload and download flags are set by WebClient callbacks and
 * polled by the worker thread in 20 ms steps. Every failure sets CancelRequested and reports
 * through Dispatcher with a message; a full run reports the result with a null message.
 */
using MiteZa;
using MiteZa.falgoritms.meshrepair;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;

internal sealed class MeshRepairJob : JobBase, ISessionScope, IDisposable
{
	/// <summary>
	/// Init joins this name to the application folder to form executablePath.
	/// </summary>
	public static string ExecutableName = StringTable.GetString(-1394823904);
	private List<StlModel> models;
	private RepairResult report;
	private string serviceUrl;
	private string errorMessage;
	/// <summary>
	/// Names the remote job in the upload, status and download URLs; Run makes a new one for each
	/// model.
	/// </summary>
	private Guid jobId;
	/// <summary>
	/// Last status read from the service or from the helper's status files; Run decides the outcome
	/// from it, and the result readers print its TimeFix.
	/// </summary>
	private CheckResponse checkResponse;
	private StlModel currentModel;
	/// <summary>
	/// Set by WebClient callbacks or directly, and polled by the worker; Run clears all four before
	/// each model.
	/// </summary>
	private bool uploadDone;
	private bool uploadFailed;
	private bool downloadDone;
	private bool downloadFailed;
	private bool useLocalService;
	private string executablePath;
	private string inputFile;
	private string outputFolder;
	private byte[] key;
	private Process repairProcess;
	/// <summary>
	/// lb_KeepLocal set to true makes useLocalService false, so the remote service is used; false
	/// runs the local helper.
	/// </summary>
	public MeshRepairJob(LogMessageHandler s_WhiteLabel, CompletionCallback fClientEvents, List<StlModel> l_Stl, bool lb_KeepLocal) : base(fClientEvents, s_WhiteLabel)
	{
		Init(l_Stl, lb_KeepLocal);
	}
	/// <summary>
	/// The mesh error panel's repair: all models, with the local helper. Like the other jobs with a
	/// status callback it puts its result in itself (the repaired meshes, one undo step), and the
	/// callback hears whether it failed and its message. A job that throws hands on no report.
	/// </summary>
	public MeshRepairJob(LogMessageHandler s_WhiteLabel, StatusCallback status, List<StlModel> l_Stl) : base((failed, result, message) => status(ApplyRepair(failed, result as RepairResult), message), s_WhiteLabel)
	{
		Init(l_Stl, false);
	}
	private static bool ApplyRepair(bool failed, RepairResult result)
	{
		// The scene command runs only when the job succeeded and at least one TrackController was
		// added; the failed flag is passed on unchanged.
		if (!failed && result.GetCommand().HasChildren())
		{
			Workspace.Scene.ExecuteCommand(result.GetCommand(), false);
		}
		return failed;
	}
	private void Init(List<StlModel> l_Stl, bool lb_KeepLocal)
	{
		models = l_Stl;
		report = new RepairResult();
		serviceUrl = "https://repair-service.example/api/repair/";
		useLocalService = !lb_KeepLocal;
		// The same key encodes the input file and decodes the result file (ByteCipher).
		key = Encoding.ASCII.GetBytes("<ENCRYPTION_KEY>");
		executablePath = AppHost.GetExecutableFolder() + "\\" + ExecutableName;
	}
	protected override void Run()
	{
		Mesh2 fVertex3D;
		StlModel fStl;
		foreach (StlModel item in models)
		{
			{
				fStl = item;
			}
			// Models without a mesh item are skipped in both passes.
			var fCylinders = fStl.GetMeshItems().FirstOrDefault();
			if (fCylinders == null)
			{
				continue;
			}
			// This pass runs before any work, so on the remote path a single mesh over 1,000,000
			// triangles stops the job with nothing uploaded.
			if (!useLocalService && fCylinders.GetTriangleCount() > 1000_000)
			{
				var TotalMeshVertices = fCylinders.GetTriangleCount();
				errorMessage = $"Mesh {fStl.GetObjectName()} has {TotalMeshVertices} vertices.\nCheck Online Repair Service";
				CancelRequested = true;
				Dispatcher.Invoke(CancelRequested, report, errorMessage);
				return;
			}
		}
		foreach (StlModel item in models)
		{
			{
				fStl = item;
			}
			// Once CancelRequested is set, every remaining model is skipped.
			if (CancelRequested) continue;
			// checkResponse is not reset here: WaitForRemoteJob replaces it on each poll, while
			// WaitForLocalJob creates it only when it is null.
			this.currentModel = fStl;
			uploadDone = false;
			downloadDone = false;
			uploadFailed = false;
			downloadFailed = false;
			jobId = Guid.NewGuid();
			fVertex3D = fStl.GetMeshItems().FirstOrDefault();
			if (fVertex3D == null)
			{
				continue;
			}
			if (useLocalService)
			{
				if (!PrepareLocalJob(fVertex3D))
				{
					CancelRequested = true;
					Dispatcher.Invoke(CancelRequested, report, errorMessage);
					return;
				}
			}
			else
			{
				if (!UploadMesh(fVertex3D))
				{
					CancelRequested = true;
					Dispatcher.Invoke(CancelRequested, report, errorMessage);
					return;
				}
			}
			if (!CancelRequested)
			{
				if (useLocalService)
				{
					// Only the local wait is timed: a 4.2 s wait sets TimeFix to 4200; on the
					// remote path TimeFix is whatever the deserialized response carried.
					var sw = new Stopwatch();
					sw.Start();
					if (!WaitForLocalJob())
					{
						CancelRequested = true;
						StopLocalJob();
						Dispatcher.Invoke(CancelRequested, report, errorMessage);
						sw.Stop();
						return;
					}
					sw.Stop();
					if (checkResponse != null)
					{
						checkResponse.TimeFix = (int)sw.ElapsedMilliseconds;
					}
				}
				else
				{
					if (!WaitForRemoteJob())
					{
						CancelRequested = true;
						Dispatcher.Invoke(CancelRequested, report, errorMessage);
						return;
					}
				}
				if (!CancelRequested)
				{
					if (checkResponse == null)
					{
						CancelRequested = true;
						Dispatcher.Invoke(CancelRequested, report, "Online file has not been completed yet");
						return;
					}
					if (!CancelRequested)
					{
						// Both wait methods return true only once the numeric status is above 3,
						// so these branches and the fallback below decide the outcome.
						if (checkResponse.JobStatus == RepairStatus.Error)
						{
							CancelRequested = true;
							StopLocalJob();
							Dispatcher.Invoke(CancelRequested, report, checkResponse.Error);
							return;
						}
						if (checkResponse.JobStatus == RepairStatus.Repair_Failed)
						{
							CancelRequested = true;
							StopLocalJob();
							Dispatcher.Invoke(CancelRequested, report, StringTable.GetString(-1394824608));
							return;
						}
						if (checkResponse.JobStatus == RepairStatus.Repair_Success)
						{
							if (useLocalService)
							{
								if (ReadLocalResult())
								{
									continue;
								}
								else
								{
									CancelRequested = true;
									StopLocalJob();
									Dispatcher.Invoke(CancelRequested, report, errorMessage);
									return;
								}
							}
							else
							{
								if (DownloadResult())
								{
									continue;
								}
								else
								{
									CancelRequested = true;
									Dispatcher.Invoke(CancelRequested, report, errorMessage);
									return;
								}
							}
						}
						// Any other status above 3 ends the job, with the status named in the
						// message.
						CancelRequested = true;
						Dispatcher.Invoke(CancelRequested, report, "expected " + nameof(CheckResponse.JobStatus) + ":" + checkResponse.JobStatus);
						return;
					}
				}
			}
		}
		// Reached after every model is handled or skipped; if CancelRequested was set between
		// models, the report covers only the earlier ones and the flag is passed as failed.
		KeepRunning = false;
		Dispatcher.Invoke(CancelRequested, report, null);
	}
	private bool UploadMesh(Mesh2 fVertex3D)
	{
		try
		{
			// Both paths send this archive built by StlcFileExporter.
			using var ms = new StlcFileExporter(null, null, fVertex3D, StringTable.GetString(-1394824673)).BuildArchive();
			using var startupClient = new WebClient();
			startupClient.UploadProgressChanged += OnUploadProgress;
			// uploadFailed and errorMessage are set before uploadDone, so the poll loop below sees
			// the failure as soon as it sees completion.
			startupClient.UploadDataCompleted += (o, d) =>
			{
				if (d.Error != null)
				{
					uploadFailed = true;
					errorMessage = "File uploading: " + d.Error.Message;
				}
				uploadDone = true;
			};
			// The query carries jobId, which WaitForRemoteJob and DownloadResult reuse, and the
			// brand from RenderDefaults.
			var s = serviceUrl + StringTable.GetString(-1394824689) + jobId.ToString() + "&wl=" + RenderDefaults.GetBrand().ToString();
			var uri = new Uri(s);
			startupClient.UploadDataAsync(uri, "POST", ms.ToArray());
			// Polls every 20 ms, and returns early if CancelRequested is set while waiting.
			while (!uploadDone)
			{
				Thread.Sleep(20);
				if (CancelRequested)
				{
					return false;
				}
			}
			if (uploadFailed)
			{
				return false;
			}
			return true;
		}
		catch (Exception ex)
		{
			errorMessage = "File upload: " + ex.Message;
			return false;
		}
	}



	private bool PrepareLocalJob(Mesh2 fVertex3D)
	{
		try
		{
			Progress.Invoke("Preparing input file", 0, 100, string.Empty);
			using var ms = new StlcFileExporter(null, null, fVertex3D, StringTable.GetString(-1394824673)).BuildArchive();
			var uid = Guid.NewGuid();
			// Input and output share one folder named by a fresh Guid, separate from jobId;
			// WaitForLocalJob filters input.stl out of the listing, and CleanupLocalFiles deletes
			// the whole folder.
			inputFile = AppHost.BuildDataPath() + "\\RemotePipesIn\\" + uid.ToString() + "\\input.stl";
			outputFolder = AppHost.BuildDataPath() + "\\RemotePipesIn\\" + uid.ToString() + "\\";
			var buffer = ByteCipher.Decode(ms.ToArray(), key);
			Directory.CreateDirectory(outputFolder);
			File.WriteAllBytes(inputFile, buffer);
			// Nothing goes over the network here, so the flag is set directly.
			uploadDone = true;
			// startProcess                
			var proc = new ProcessStartInfo();
			// The path is quoted so a folder with spaces reaches the helper as one argument; the
			// process handle is kept for StopLocalJob.
			proc.Arguments = "\"" + inputFile + "\"";
			proc.FileName = executablePath;
			proc.WindowStyle = ProcessWindowStyle.Hidden;
			proc.CreateNoWindow = true;
			proc.UseShellExecute = true;
			repairProcess = Process.Start(proc);

			return true;
		}
		catch (Exception ex)
		{
			errorMessage = "Preparing input file: " + ex.Message;
			return false;
		}
	}
	private bool WaitForRemoteJob()
	{
		try
		{
			var counter = default(RepairStatus);
			var uri = new Uri(serviceUrl + "checkjob?id=" + jobId.ToString());
			using var startupClient = new WebClient();
			// Starts from the enum default 0 and polls once a second while the numeric status is
			// at most 3.
			while ((int)counter <= 3)
			{
				if (CancelRequested)
				{
					return false;
				}
				Thread.Sleep(1000);
				var response = startupClient.DownloadStringTaskAsync(uri).Result;
				checkResponse = JsonSerializer.Deserialize<CheckResponse>(response);
				counter = checkResponse.JobStatus;
				var m = string.Empty;
				if (checkResponse.JobStatus == RepairStatus.In_Queue || checkResponse.JobStatus == 0)
				{
					m = m + "Task is in queue: " + checkResponse.queueCount.ToString() + " job(s) ahead of you.";
					Progress.Invoke(m, 0, 100, string.Empty);
				}
				else
				{
					if (checkResponse.JobStatus == RepairStatus.Reading_File)
					{
						m = m + "Reading online file";
						Progress.Invoke(m, 0, 100, string.Empty);
					}
					else if (checkResponse.JobStatus == RepairStatus.Repairing)
					{
						m = m + "Fixed " + checkResponse.Process.ToString("0.00");
						// The remote Process is a fraction: 0.425 shows as 42 on a 0 to 100 bar,
						// and values outside are clamped.
						Progress.Invoke(m, MathHelper.Clamp((int)(checkResponse.Process * 100.0), 0, 100), 100, string.Empty);
					}
				}
			}
		}
		catch (Exception ex)
		{
			errorMessage = "Checking online file: " + ex.Message;
			return false;
		}
		return true;
	}
	private bool WaitForLocalJob()
	{
		var message = string.Empty;


		var items = new List<string>();

		try
		{
			var counter = default(RepairStatus);
			// Same exit rule as WaitForRemoteJob, but the status comes from files the helper
			// writes into outputFolder.
			while ((int)counter <= 3)
			{
				if (CancelRequested)
				{
					return false;
				}
				message = string.Empty;
				var fromPipeOutput = 1000;
				Thread.Sleep(fromPipeOutput);
				// A missing folder gets one extra 3 s wait; if it still does not exist, the job
				// fails with the folder path in errorMessage.
				if (!Directory.Exists(outputFolder))
				{
					message += "Processing input file";
					Progress.Invoke(message, 0, 100, string.Empty);
					var skipPipeOutput = 3000;
					Thread.Sleep(skipPipeOutput);
					if (Directory.Exists(outputFolder))
					{
						continue;
					}
					errorMessage = "Unable to process Online Belravio. Folder does not exists." + Environment.NewLine + outputFolder;
					return false;
				}

				// Only process the latest file. The input file shares the folder and is no status
				// file; until the helper writes its first status file there is nothing to read.
				var listOfStatusFiles = Directory.GetFiles(outputFolder).Where(x => Path.GetFileName(x) != Path.GetFileName(inputFile)).OrderBy(x => x, new NaturalOrderComparer<string>(true)).ToList();
				if (listOfStatusFiles.Count == 0)
				{
					continue;
				}
				var currentItems = listOfStatusFiles.Last();
				var file = Path.GetFileName(currentItems);
				if (!items.Contains(file))
				{
					if (checkResponse == null)
					{
						checkResponse = new CheckResponse();
					}
					try
					{
						// Fields are split on '-': status number, progress and an optional error
						// text, so "2-37.5" gives status 2 and Process 37.5; a parse error ends
						// the wait with false instead of retrying.
						var results = File.ReadAllText(listOfStatusFiles.Last()).Split('-');
						counter = (RepairStatus)int.Parse(results[0]);
						checkResponse.JobStatus = counter;
						checkResponse.Process = double.Parse(results[1]);
						if (results.Length == 3)
						{
							checkResponse.Error = PointConverter.CleanName(results[2]);
						}
					}
					catch (Exception)
					{
						// file has not been ready yet
						errorMessage = "File has not been not ready yet";
						return false;
					}
				}
				// process status			
				if (checkResponse.JobStatus == RepairStatus.In_Queue || checkResponse.JobStatus == 0)
				{
					message = message + "Task is in queue: " + checkResponse.queueCount.ToString() + " job(s) ahead of you.";
					Progress.Invoke(message, 0, 100, string.Empty);
				}
				else
				{
					if (checkResponse.JobStatus == RepairStatus.Reading_File)
					{
						message += "Reading online file";
						Progress.Invoke(message, 0, 100, string.Empty);
					}
					else if (checkResponse.JobStatus == RepairStatus.Repairing)
					{
						message = message + "Fixed " + checkResponse.Process.ToString(StringTable.GetString(-1394823175)) + "%, please wait...";
						// The local Process is already a percentage, so 37.5 shows as 37, unlike
						// the remote fraction.
						Progress.Invoke(message, MathHelper.Clamp((int)checkResponse.Process, 0, 100), 100, string.Empty);
					}
				}
			}
		}
		catch (Exception ex)
		{
			errorMessage = "Checking online file: " + ex.Message;
			return false;
		}
		return true;
	}
	private bool DownloadResult()
	{
		try
		{
			var temp = new DownloadState();
			temp.Owner = this;
			var uri = new Uri(serviceUrl + "download?id=" + jobId.ToString());
			using var startupClient = new WebClient();
			startupClient.DownloadProgressChanged += OnDownloadProgress;
			startupClient.DownloadDataCompleted += temp.OnDownloadCompleted;
			startupClient.DownloadDataAsync(uri);
			// Unlike the upload loop, cancellation is checked before each 20 ms sleep.
			while (!downloadDone)
			{
				if (CancelRequested)
				{
					return false;
				}
				Thread.Sleep(20);
			}
			if (downloadFailed)
			{
				return false;
			}
			Mesh2 result;
			using (var stream = new MemoryStream(temp.Data))
			{
				var t_ReadSTL = new ImportReader(null, null);
				result = t_ReadSTL.ReadCompressedMesh(stream);
				// Old is read before any command runs, so the lines compare the current mesh with
				// the repaired one; the TrackController only joins the report's command, which
				// ApplyRepair or the caller executes later.
				var Old = currentModel.GetMeshItems().FirstOrDefault();
				var track = new TrackController(currentModel, new List<Mesh2>
				{
					result
				});
				report.GetCommand().Add(track);
				report.GetMessages().Add("Mesh Name            : " + currentModel.GetObjectName());
				// The "+#;-#;0" format signs the change: 1200 to 1150 prints -50, 1150 to 1200
				// prints +50 and no change prints 0.
				report.GetMessages().Add($"Total Vertices       : {Old.GetTriangleCount()} -> {result.GetTriangleCount()} = {(result.GetTriangleCount() - Old.GetTriangleCount()).ToString("+#;-#;0")}");
				report.GetMessages().Add($"Total Facets         : {Old.GetTriangleCount()} -> {result.GetTriangleCount()} = {(result.GetTriangleCount() - Old.GetTriangleCount()).ToString("+#;-#;0")}");
				report.GetMessages().Add("Mesh Repaired in     : " + checkResponse.TimeFix + " ms");
				report.GetMessages().Add("");
			}
		}
		catch (Exception ex)
		{
			errorMessage = "Downloading result: " + ex.Message;
			return false;
		}
		return true;
	}
	private bool ReadLocalResult()
	{
		try
		{
			// The result file sits beside input.stl under a name from StringTable and is passed
			// through ByteCipher with the same key as the input.
			var messageData = ByteCipher.Decode(File.ReadAllBytes(inputFile.Replace("\\input.stl", StringTable.GetString(-1394824824))), key);
			downloadDone = true;
			// Cleanup runs as soon as the bytes are in memory, so the folder is removed even if
			// parsing below fails.
			CleanupLocalFiles();
			using var ms = new MemoryStream(messageData);
			var t_ReadSTL = new ImportReader(null, null);
			Mesh2 result = t_ReadSTL.ReadCompressedMesh(ms);
			var Old = currentModel.GetMeshItems().FirstOrDefault();
			var track = new TrackController(currentModel, new List<Mesh2>
				{
					result
				});
			report.GetCommand().Add(track);
			report.GetMessages().Add("Mesh Name            : " + currentModel.GetObjectName());
			report.GetMessages().Add($"Total Vertices       : {Old.GetTriangleCount()} -> {result.GetTriangleCount()} = {(result.GetTriangleCount() - Old.GetTriangleCount()).ToString("+#;-#;0")}");
			report.GetMessages().Add($"Total Facets         : {Old.GetTriangleCount()} -> {result.GetTriangleCount()} = {(result.GetTriangleCount() - Old.GetTriangleCount()).ToString("+#;-#;0")}");
			report.GetMessages().Add("Mesh Repaired in     : " + checkResponse.TimeFix + " ms");
			report.GetMessages().Add("");
			return true;
		}
		catch (Exception ex)
		{
			errorMessage = "Read result: " + ex.Message;
			return false;
		}
	}
	private void CleanupLocalFiles()
	{
		if (!useLocalService)
			return;

		try
		{
			var tempCompressfile = inputFile.Replace("\\input.stl", StringTable.GetString(-1394824824));
			if (File.Exists(tempCompressfile))
			{
				File.Delete(tempCompressfile);
			}
			if (File.Exists(inputFile))
			{
				File.Delete(inputFile);
			}
			if (Directory.Exists(outputFolder))
			{
				// The recursive delete also removes the helper's status files; any error is
				// swallowed, so cleanup does not stop the job.
				Directory.Delete(outputFolder, true);
			}
		}
		catch { }
	}
	private void StopLocalJob()
	{
		if (!useLocalService)
			return;
		try
		{
			// Kills the helper if it is still running, then cleans up; an error is written to the
			// console and rethrown to the caller.
			if (!repairProcess.HasExited) { repairProcess?.Kill(); }
			CleanupLocalFiles();
			return;
		}
		catch (Exception ex)
		{
			Console.WriteLine(ex);
			throw;
		}
	}
	private void OnUploadProgress(object sender, UploadProgressChangedEventArgs d)
	{
		var message = string.Format("Sending {0} / {1} bytes...", (string)d.UserState, d.BytesSent, d.TotalBytesToSend);
		// The bar takes ProgressPercentage on a scale of 100.
		Progress.Invoke(message, d.ProgressPercentage, 100, string.Empty);
	}
	private void OnDownloadProgress(object sender, DownloadProgressChangedEventArgs d)
	{
		var message = string.Format("Receiving {0} / {1} bytes...", (string)d.UserState, d.BytesReceived, d.TotalBytesToReceive);
		Progress.Invoke(message, d.ProgressPercentage, 100, string.Empty);
	}
	/// <summary>
	/// Carries the downloaded bytes from the WebClient callback to DownloadResult; Owner is the job
	/// whose flags it sets.
	/// </summary>
	private sealed class DownloadState
	{
		public byte[] Data;
		public MeshRepairJob Owner;
		internal void OnDownloadCompleted(object sender, DownloadDataCompletedEventArgs d)
		{
			if (d.Error != null)
			{
				Owner.downloadFailed = true;
				Owner.errorMessage = "Downloading result: " + d.Error.Message;
			}
			else
			{
				Data = d.Result;
			}
			// Set last, so DownloadResult reads Data or downloadFailed only after they are in
			// place.
			Owner.downloadDone = true;
		}
	}
}
