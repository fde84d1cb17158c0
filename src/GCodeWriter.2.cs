/*
 * Turns three blocks of G-code script text (header, per-layer model, footer) into SliceScript
 * lists, checks that they all compiled and are valid, and then writes a G-code file from them.
 * ParseAndValidate runs first, because both WriteGCodeFile overloads only replay what the lists
 * hold: the header lines once, the model lines once per slice, and the footer lines once, each
 * passed through ApplyPlaceholders. The lists and the write-header flag are state shared across
 * these calls. One overload can put an INI-style settings block first; the other never does.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MiteZa.slicer.gcode;

#region Machine Settings
/// <summary>
/// The setters store the given list itself, so a caller holding a list from a getter sees lines
/// added later.
/// </summary>
internal sealed class GCodeWriter
{
    private List<SliceScript> headerLines;
    private List<SliceScript> modelLines;
    private List<SliceScript> footerLines;
    /// <summary>
    /// Read only by the five-argument WriteGCodeFile; the four-argument overload ignores it.
    /// </summary>
    private bool writeHeader;

    /// <summary>
    /// Starts with three empty lists so ParseAndValidate can append to them without null checks.
    /// </summary>
    public GCodeWriter(bool writeheader)
    {
        SetHeaderLines(new List<SliceScript>());
        SetFooterLines(new List<SliceScript>());
        SetModelLines(new List<SliceScript>());
        SetWriteHeader(writeheader);
    }

    public List<SliceScript> GetHeaderLines()
    {
        return headerLines;
    }

    public void SetHeaderLines(List<SliceScript> value)
    {
        headerLines = value;
    }

    public List<SliceScript> GetModelLines()
    {
        return modelLines;
    }

    public void SetModelLines(List<SliceScript> value)
    {
        modelLines = value;
    }

    public List<SliceScript> GetFooterLines()
    {
        return footerLines;
    }

    public void SetFooterLines(List<SliceScript> value)
    {
        footerLines = value;
    }

    public bool GetWriteHeader()
    {
        return writeHeader;
    }

    public void SetWriteHeader(bool value)
    {
        writeHeader = value;
    }

    /// <summary>
    /// Splits each text on Environment.NewLine and drops empty entries, so blank lines never become
    /// scripts; on a platform whose newline is "\r\n", text using only "\n" stays one line. Lines
    /// are appended to what the lists already hold, so a second call adds to the first call's lines
    /// and the check at the end covers both.
    /// </summary>
    public bool ParseAndValidate(string headertext, string modeltext, string footertext)
    {
        // The total comes from the list counts as they stand before this call appends anything, so
        // on a fresh writer it is 0.
        int totallines = GetFooterLines().Count + GetModelLines().Count + GetModelLines().Count;
        int currentline = 0;
        // One counter runs through all three loops, e.g. 2 header and 5 model lines put the first
        // footer line at step 7.
        foreach (string line in headertext.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries))
        {
            GetHeaderLines().Add(new SliceScript(line));
            ProgressReporter.ReportStep(currentline, totallines, ResourceStrings.WritingGCodeStep());
            currentline++;
        }
        foreach (string line in modeltext.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries))
        {
            GetModelLines().Add(new SliceScript(line));
            ProgressReporter.ReportStep(currentline, totallines, ResourceStrings.WritingGCodeStep());
            currentline++;
        }
        foreach (string line in footertext.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries))
        {
            GetFooterLines().Add(new SliceScript(line));
            ProgressReporter.ReportStep(currentline, totallines, ResourceStrings.WritingGCodeStep());
            currentline++;
        }
        // One failing script in any section fails the whole set; the failed scripts stay in the
        // lists.
        if (GetHeaderLines().Where(script => !script.compileSucceeded || !script.GetIsValid()).Count() > 0
            || GetModelLines().Where(script => !script.compileSucceeded || !script.GetIsValid()).Count() > 0
            || GetFooterLines().Where(script => !script.compileSucceeded || !script.GetIsValid()).Count() > 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Only file generator
    /// </summary>
    /// <param name="fullnametowrite"></param>
    public string WriteGCodeFile(string fullnametowrite, MiteZa.slicer.SliceJob slicejob, MiteZa.fsettings.Machine browsingmachine, MiteZa.fsettings.PrintProfile browsingprintprofile, MiteZa.slicer.creationworkshop.SliceBuildConfig browsingprintsettings)
    {
        // Creates or overwrites the file at the given path and returns that same path. The slice
        // count sets how often the model lines repeat.
        int totalslices = slicejob.Slices.Count;

        // The using block flushes and closes the file when the method leaves, also when a call
        // inside it throws.
        using (StreamWriter writer = new StreamWriter(fullnametowrite))
        {
            // make sure the gcode flavor is respecting the machine's settings
            if (browsingmachine.GCodeLineEnding == GCodeEndOfLineChar.CR)
            {
                // Sets the terminator for every WriteLine below; if GCodeLineEnding matches none
                // of the three values, the writer keeps its default, Environment.NewLine.
                writer.NewLine = "\u000d";
            }
            else if (browsingmachine.GCodeLineEnding == GCodeEndOfLineChar.CRLF)
            {
                writer.NewLine = "\u000d\u000a";
            }
            else if (browsingmachine.GCodeLineEnding == GCodeEndOfLineChar.LF)
            {
                writer.NewLine = "\u000a";
            }

            // Three sections, [Configuration], [NumberofSlices] and [MachineConfig], written as
            // key=value lines, many with a "# ..." note after the value.
            if (GetWriteHeader())
            {
                // Header, additional settings that the slicer workshop enables manipulating
                writer.WriteLine("[Configuration]");
                // "0.000" rounds to three decimals, e.g. 20.12345 becomes "20.123"; string.Format
                // without a culture uses the current one, so the decimal separator follows the
                // locale.
                writer.WriteLine("XDotPermm=" + string.Format("{0:0.000}", browsingprintsettings.DotsPermmX) + "    # in dots per mm");
                writer.WriteLine("YDotPermm="+ string.Format("{0:0.000}", browsingprintsettings.DotsPermmY) + "    # in dots per mm");
                writer.WriteLine("XResolution=" + browsingprintsettings.XResolution.ToString() + "    # printing resolution in X Axis");
                writer.WriteLine("YResolution=" + browsingprintsettings.YResolution.ToString() + "    # printing resolution in Y Axis");
                writer.WriteLine("SliceThickness=" + string.Format("{0:0.000}", browsingprintsettings.InkConfig.SliceHeight) + "    # in mm");
                writer.WriteLine("LayerTime=" + browsingprintsettings.InkConfig.LayerTime.ToString() + "    # Exposure time in ms");
                writer.WriteLine("RenderOutlines=" + browsingprintsettings.RenderOutlines.ToString());
                writer.WriteLine("OutlineWidthInset=" + browsingprintsettings.OutlineWidth_Inset.ToString());
                writer.WriteLine("OutlineWidthOutset=" + browsingprintsettings.OutlineWidth_Outset.ToString());
                writer.WriteLine("BottomLayerTime=" + browsingprintsettings.InkConfig.FirstLayerTime.ToString() + "    # Exposure time in ms");
                writer.WriteLine("BottomLayers=" + browsingprintsettings.InkConfig.NumberofBottomLayers.ToString() + "    # The first X amount of layers of the print are exposed for the set amount of time");
                writer.WriteLine("BlankTime=" + browsingprintsettings.BlankTime.ToString() + "    # Time spent in ms before or after the exposure is complete before the next movement by the machine happens");
                writer.WriteLine("LiftDirection=" + browsingprintsettings.Direction + "    # This is only for legacy machines, we should have Z on all directives");
                writer.WriteLine("LiftDistance=" + browsingprintsettings.LiftDistance.ToString() + "    # in mm, distance from the print start position to be considered fully released from the material, FEP film stretches so much so that extra height is needed to stretch it away");
                // Always writes "AAA=0", whatever the settings hold.
                writer.WriteLine("AAA=" + 0 + "    # legacy AA setting removal needed, needs removal in ALL machine settings files");
                writer.WriteLine("AA=" + browsingprintsettings.AntiAliasing + "     # this simply turns off/on antialaising when encountering a Phszv2.1 file");
                writer.WriteLine("AAValue=" + browsingprintsettings.AntiAliasingValue + "     # works only on v2.1 and above, values start at 1 (a 1x1 pixel block) and work upwards, this is really just the pixel radius around a 0 value");
                writer.WriteLine("LiftFeedRate=" + string.Format("{0:0.0}", browsingprintsettings.LiftFeedRate) + " # in mm/min");
                writer.WriteLine("BottomLiftFeedRate=" + string.Format("{0:0.0}", browsingprintsettings.BottomLiftFeedRate) + " # in mm/min");
                writer.WriteLine("LiftRetractRate=" + string.Format("{0:0.0}", browsingprintsettings.LiftRetractRate) + " # in mm/min");
                writer.WriteLine("FlipX=" + browsingprintsettings.FlipX + " # Flip the X axis rendering");
                writer.WriteLine("FlipY=" + browsingprintsettings.FlipY + " # Flip the Y axis rendering");
                // Number of slices
                writer.WriteLine("[NumberofSlices]");
                // Equals the number of times the model lines are repeated below.
                writer.WriteLine("NumSlices=" + totalslices.ToString());
                // Physical configuration
                writer.WriteLine("[MachineConfig]");
                writer.WriteLine("SizeX=" + browsingmachine.SizeX + "    # in mm");
                writer.WriteLine("SizeY=" + browsingmachine.SizeY + "    # in mm");
                writer.WriteLine("MachineZ=" + browsingmachine.SizeZ + " # in mm");
                // Separates the settings block from the first G-code line.
                writer.WriteLine("");
            }

            // Runs before the time estimate is taken. The estimate goes from ms to whole seconds,
            // truncated by the int cast: 5,432,900 ms gives 5432.9, then 5432.
            Workspace.ComputeTotals();
            // ************** First the printer startup commands
            int gcodemsgtagnumber = (int)(browsingprintprofile.GetEstimatedPrintTimeMs(totalslices) / 1000f);
            foreach (SliceScript line in GetHeaderLines())
            {
                // Header and footer lines are expanded as slice 0 with a pixel count of 0; only
                // model lines get a real slice index and count.
                writer.WriteLine(line.ApplyPlaceholders(0, totalslices, browsingprintprofile, browsingmachine, gcodemsgtagnumber, 0));
            }
            // With 3 model lines and 100 slices this writes 300 lines; with no slices the block is
            // skipped and header and footer are still written.
            for (int currentslice = 0; currentslice < totalslices; currentslice++)
            {
                MiteZa.slicer.Slice currentlayer = slicejob.Slices[currentslice];
                foreach (SliceScript line in GetModelLines())
                {
                    // Each copy gets the zero-based slice index and that slice's white pixel
                    // count.
                    writer.WriteLine(line.ApplyPlaceholders(currentslice, totalslices, browsingprintprofile, browsingmachine, gcodemsgtagnumber, currentlayer.white_pixel_count));
                }
            }
            // Printer end commands
            foreach (SliceScript line in GetFooterLines())
            {
                writer.WriteLine(line.ApplyPlaceholders(0, totalslices, browsingprintprofile, browsingmachine, gcodemsgtagnumber, 0));
            }
        }

        return fullnametowrite;
    }
    /// <summary>
    /// Same output as the other overload without the settings block, whatever GetWriteHeader
    /// returns.
    /// </summary>
    public string WriteGCodeFile(string fullnametowrite, MiteZa.slicer.SliceJob slicejob, MiteZa.fsettings.Machine browsingmachine, MiteZa.fsettings.PrintProfile browsingprintprofile)
    {
        int totalslices = slicejob.Slices.Count;

        using (StreamWriter writer = new StreamWriter(fullnametowrite))
        {
            // make sure the gcode flavor is respecting the machine's settings
            if (browsingmachine.GCodeLineEnding == GCodeEndOfLineChar.CR)
            {
                writer.NewLine = "\u000d";
            }
            else if (browsingmachine.GCodeLineEnding == GCodeEndOfLineChar.CRLF)
            {
                writer.NewLine = "\u000d\u000a";
            }
            else if (browsingmachine.GCodeLineEnding == GCodeEndOfLineChar.LF)
            {
                writer.NewLine = "\u000a";
            }

            // Same order as above: totals first, then the estimate in whole seconds, passed to
            // every line.
            Workspace.ComputeTotals();
            // ************** First the printer startup commands
            int gcodemsgtagnumber = (int)(browsingprintprofile.GetEstimatedPrintTimeMs(totalslices) / 1000f);
            foreach (SliceScript line in GetHeaderLines())
            {
                writer.WriteLine(line.ApplyPlaceholders(0, totalslices, browsingprintprofile, browsingmachine, gcodemsgtagnumber, 0));
            }
            for (int currentslice = 0; currentslice < totalslices; currentslice++)
            {
                MiteZa.slicer.Slice currentlayer = slicejob.Slices[currentslice];
                foreach (SliceScript line in GetModelLines())
                {
                    writer.WriteLine(line.ApplyPlaceholders(currentslice, totalslices, browsingprintprofile, browsingmachine, gcodemsgtagnumber, currentlayer.white_pixel_count));
                }
            }
            // Printer end commands
            foreach (SliceScript line in GetFooterLines())
            {
                writer.WriteLine(line.ApplyPlaceholders(0, totalslices, browsingprintprofile, browsingmachine, gcodemsgtagnumber, 0));
            }
        }

        return fullnametowrite;
    }
}
#endregion
