/*
 * Connects a g-code settings view to a Machine. The constructor loads the keyword lists, the
 * resume text and the machine's g-code fields into the view, and subscribes handlers to four view
 * events. Accepting writes the view back to the machine. One event builds a validation report from
 * every non-blank script line. Another saves the fields and writes a test g-code file for a
 * requested layer count. SaveToMachine is the only place the machine is changed, and it must
 * mirror the constructor's field mapping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiteZa.fsettings;
using MiteZa.slicer.creationworkshop;
using MiteZa.slicer;

internal sealed class GCodeSettingsPresenter
{
    private IGcodeSettingsView view;

    /// <summary>
    /// Edited in place: SaveToMachine overwrites its g-code fields, so anyone holding the same
    /// instance sees the changes without a separate apply step.
    /// </summary>
    private Machine machine;

    public GCodeSettingsPresenter(IGcodeSettingsView view, Machine machine)
    {
        this.machine = machine;
        this.view = view;
        // The view's pause-gcode event runs the test export and its end-gcode event runs
        // validation; the accept and start-gcode events are wired at the end of the constructor.
        this.view.AddPauseGcodeHandler(new EventHandler(this.OnTestExport));
        this.view.AddEndGcodeHandler(new EventHandler(this.OnValidate));
        // ToList gives a fresh list, and that one instance is passed to all three line lists.
        List<string> variables = MiteZa.fsettings.Machine.TemplateKeywords.ToList();
        view.SetPauseGcodeLines(variables);
        view.SetStartGcodeLines(variables);
        view.SetEndGcodeLines(variables);
        // Resume text starts empty and stays empty when there are no keywords; otherwise a heading
        // is written and each keyword is appended on its own line by reading the view's current
        // text back and adding to it, so two keywords give the heading plus two lines.
        view.SetResumeGcode(string.Empty);
        if (variables.Count > 0)
        {
            view.SetResumeGcode(ResourceStrings.ResumeAt() + StringTable.GetString(-1394820649) + ResourceStrings.ResumeLayerText() + StringTable.GetString(-1394826772));
            foreach (string value in variables)
            {
                view.SetResumeGcode(view.GetResumeGcode() + StringTable.GetString(-1394793305) + value + Environment.NewLine);
            }
        }
        // Fields are loaded crosswise: the end-gcode box holds GCodeStart, the pause-gcode box
        // holds GCodeEnd and the start-gcode box holds GcodeFilename. SaveToMachine reverses
        // exactly this mapping, so the two must change together.
        view.SetEndGcode(machine.GCodeStart);
        view.SetLayerChangeGcode(machine.GCodeLayer);
        view.SetPauseGcode(machine.GCodeEnd);
        view.SetStartGcode(machine.GcodeFilename);
        view.SetEndOfLineChar(machine.GCodeLineEnding);
        view.SetFlavor(machine.GCodeLineFormat);
        // Only an SLA machine starts flagged as validated; any other machine type passes false.
        view.SetIsValidated(machine.Type == MachineType.SLA);
        view.AddAcceptHandler(new EventHandler(this.OnChanged));
        view.AddStartGcodeHandler(new EventHandler(this.OnHelp));
    }

    private void OnHelp(object sender, EventArgs e)
    {
    }

    private void OnChanged(object sender, EventArgs e)
    {
        this.SaveToMachine();
    }

    /// <summary>
    /// Copies the view back with the inverse of the constructor's mapping; the filename goes
    /// through GetGCodeFilename, so an empty box stores the default name rather than an empty
    /// string.
    /// </summary>
    private void SaveToMachine()
    {
        this.machine.GCodeStart = this.view.GetEndGcode();
        this.machine.GCodeLayer = this.view.GetLayerChangeGcode();
        this.machine.GCodeEnd = this.view.GetPauseGcode();
        this.machine.GcodeFilename = this.GetGCodeFilename();
        this.machine.GCodeLineEnding = this.view.GetEndOfLineChar();
        this.machine.GCodeLineFormat = this.view.GetFlavor();
    }

    /// <summary>
    /// Each non-blank line of the three sections becomes its own SliceScript, in start, layer, end
    /// order. RemoveEmptyEntries drops blank lines, so two start lines plus a blank one, one layer
    /// line and an empty end section yield three scripts.
    /// </summary>
    private void OnValidate(object sender, EventArgs e)
    {
        List<SliceScript> scripts = new List<SliceScript>();
        string[] startLines = this.view.GetEndGcode().Split(new string[]
        {
            Environment.NewLine
        }, StringSplitOptions.RemoveEmptyEntries);
        string[] layerLines = this.view.GetLayerChangeGcode().Split(new string[]
        {
            Environment.NewLine
        }, StringSplitOptions.RemoveEmptyEntries);
        string[] endLines = this.view.GetPauseGcode().Split(new string[]
        {
            Environment.NewLine
        }, StringSplitOptions.RemoveEmptyEntries);
        foreach (string line in startLines)
        {
            scripts.Add(new SliceScript(line));
        }
        foreach (string line in layerLines)
        {
            scripts.Add(new SliceScript(line));
        }
        foreach (string line in endLines)
        {
            scripts.Add(new SliceScript(line));
        }
        // A script counts as invalid when GetIsValid is false and as failed when compileSucceeded
        // is false; the counts are independent, so one script can add to both.
        int invalidCount = scripts.Where((SliceScript script) => !script.GetIsValid()).Count<SliceScript>();
        int failedCount = scripts.Where((SliceScript script) => !script.compileSucceeded).Count<SliceScript>();
        string report = StringTable.GetString(-1394793337) + ResourceStrings.GCodeCheckTitle() + StringTable.GetString(-1394793357) + Environment.NewLine + Environment.NewLine;
        report = report + ResourceStrings.WarningsHeading().ToUpper() + StringTable.GetString(-1394825670) + Environment.NewLine;
        report = report + invalidCount.ToString() + StringTable.GetString(-1394820649) + ResourceStrings.InvalidScriptsText() + Environment.NewLine;
        report = report + failedCount.ToString() + StringTable.GetString(-1394820649) + ResourceStrings.LayerText() + Environment.NewLine;
        if (invalidCount + failedCount == 0)
        {
            report = report + ResourceStrings.SomeScriptsInvalid() + Environment.NewLine + Environment.NewLine;
        }
        else
        {
            report = report + ResourceStrings.AllScriptsValid() + Environment.NewLine + Environment.NewLine;
        }
        // For each script the report gives its source, then either its error message or its block
        // count followed by its compile errors or the check heading; only valid scripts reach the
        // compile part.
        foreach (SliceScript script in scripts)
        {
            report = report + ResourceStrings.ScriptHeading().ToUpper() + StringTable.GetString(-1394825670) + script.GetSource() + Environment.NewLine;
            if (!script.GetIsValid())
            {
                report = report + ResourceStrings.ScriptErrorHeading().ToUpper() + StringTable.GetString(-1394825670) + script.GetErrorMessage() + Environment.NewLine;
            }
            else
            {
                report = report + ResourceStrings.BlocksHeading().ToUpper() + StringTable.GetString(-1394820640) + script.GetBlocks().Count.ToString() + StringTable.GetString(-1394820649) + ResourceStrings.BlocksText() + StringTable.GetString(-1394822918) + Environment.NewLine;
                if (!script.compileSucceeded)
                {
                    report = report + ResourceStrings.CompileErrorsHeading().ToUpper() + StringTable.GetString(-1394825670) + Environment.NewLine + script.errors;
                }
                else
                {
                    report = report + ResourceStrings.ScriptCheckHeading().ToUpper() + Environment.NewLine;
                }
            }
            report += Environment.NewLine;
        }
        // The whole report is emitted in one call after every script has been added.
        AppHost.GetTheme().Emit(report, ResourceStrings.GCodeScriptsTitle());
    }

    private void OnTestExport(object sender, EventArgs e)
    {
        // Saving first means the writer below reads the view's current text from the machine, not
        // the values loaded at construction.
        this.SaveToMachine();
        // Only Item1 of the returned pair is used, as the layer count text.
        string input = AppHost.GetTheme().SplitPair(ResourceStrings.gui(), StringTable.GetString(-1394793364), false, false, null).Item1;
        // Empty input and text that int.TryParse rejects both end with the same message; a
        // negative number parses, but the slice loop then adds no slices.
        if (string.IsNullOrEmpty(input))
        {
            AppHost.GetTheme().Delete(ResourceStrings.SelectAtLeastOnePart());
            return;
        }
        int layerCount = 0;
        if (int.TryParse(input, out layerCount))
        {
            IDataSource dataSource = AppHost.Host.GetDataSource();
            dataSource.SetCredentials(StringTable.GetString(-1394820444), StringTable.GetString(-1394793390));
            dataSource.SetSourceName(this.GetGCodeFilename());
            // If the file dialog is cancelled, the method returns without writing or showing
            // anything.
            if (dataSource.ShowDialog())
            {
                GCodeWriter writer = new GCodeWriter(false);
                // The job gets layerCount identical slices with a fixed filename, a fixed layer
                // height and a white pixel count of 123456; an input of 3 gives three such slices.
                SliceJob sliceJob = new SliceJob(Workspace.GetVisibleItems());
                sliceJob.Slices = new List<Slice>();
                for (int i = 0; i < layerCount; i++)
                {
                    Slice slice = new Slice();
                    slice.filename = StringTable.GetString(-1394793407);
                    slice.layerheight = StringTable.GetString(-1394793422);
                    slice.white_pixel_count = 123456;
                    sliceJob.Slices.Add(slice);
                }
                // The three sections are checked as one unit; if the check fails, nothing is
                // written and the read-failure message is shown.
                if (writer.ParseAndValidate(this.machine.GCodeStart, this.machine.GCodeLayer, this.machine.GCodeEnd))
                {
                    try
                    {
                        // Uses the machine's first profile, unless Workspace.GetMachine() returns this
                        // machine, in which case Workspace.GetPrintProfile() supplies it. First throws on an
                        // empty list, which lands in the catch below.
                        PrintProfile printProfile = this.machine.printprofiles.First<PrintProfile>();
                        if ((object)Workspace.GetMachine() == this.machine)
                        {
                            printProfile = Workspace.GetPrintProfile();
                        }
                        // Any exception while choosing the profile, writing the file or showing
                        // the summary ends in the save-failure message; on success the summary
                        // lists the output path, machine name, profile name and layer count.
                        writer.WriteGCodeFile(dataSource.GetSourceName(), sliceJob, this.machine, printProfile, new SliceBuildConfig(printProfile, this.machine));
                        AppHost.GetTheme().ShowInfo(string.Concat(new string[]
                        {
                            ResourceStrings.EndGCode(),
                            StringTable.GetString(-1394825670),
                            dataSource.GetSourceName(),
                            Environment.NewLine,
                            Environment.NewLine,
                            ResourceStrings.StartGCode(),
                            StringTable.GetString(-1394825670),
                            Environment.NewLine,
                            StringTable.GetString(-1394830031),
                            this.machine.Name,
                            Environment.NewLine,
                            StringTable.GetString(-1394830031),
                            printProfile.PName,
                            Environment.NewLine,
                            StringTable.GetString(-1394830031),
                            layerCount.ToString(),
                            StringTable.GetString(-1394820649),
                            ResourceStrings.UnknownText()
                        }));
                        return;
                    }
                    catch (Exception)
                    {
                        AppHost.GetTheme().Delete(ResourceStrings.ScriptSaveFailed());
                        return;
                    }
                }
                AppHost.GetTheme().Delete(ResourceStrings.ScriptReadFailed());
                return;
            }
        }
        else
        {
            AppHost.GetTheme().Delete(ResourceStrings.SelectAtLeastOnePart());
        }
    }

    /// <summary>
    /// Changes reach the machine only through the accept or test-export handlers.
    /// </summary>
    public void ShowView()
    {
        this.view.ShowDialog();
    }

    /// <summary>
    /// The view's start-gcode box holds the file name; a default from StringTable is used when that
    /// text is null or empty.
    /// </summary>
    public string GetGCodeFilename()
    {
        string result = StringTable.GetString(-1394737979);
        if (!string.IsNullOrEmpty(this.view.GetStartGcode()))
        {
            result = this.view.GetStartGcode();
        }
        return result;
    }
}
