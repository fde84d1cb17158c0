/*
 * Turns a text template into per-layer output. The constructor splits the source into top-level
 * parenthesised blocks, then compiles each block as a C# script whose globals come from
 * CSharpGlobalVar. ApplyPlaceholders runs the compiled blocks against values from the print
 * profile, machine and workspace, swaps each block's text for its result, and then replaces the
 * $-prefixed placeholders. ParseDelayValue runs the same substitution with zero exposure and layer
 * time and reads a LAYERTIMEMS or LAYERTIMESEC number from the result. Scripts run only when
 * parsing found balanced brackets and no block failed to compile.
 */
using MiteZa.fsettings;
using MiteZa.objects;
using MiteZa.slicer.gcode;
using Microsoft.CodeAnalysis.CSharp.Scripting;
using Microsoft.CodeAnalysis.Scripting;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

internal sealed class SliceScript
{
    string source;
    /// <summary>
    /// Starts true and becomes false as soon as any block fails to compile; while it is false,
    /// ApplyPlaceholders runs no script at all.
    /// </summary>
    public bool compileSucceeded = true;
    /// <summary>
    /// Top-level bracket blocks in source order, filled by ParseBlocks and compiled in place by
    /// CompileBlocks.
    /// </summary>
    List<ScriptState> blocks;
    /// <summary>
    /// Overwritten with a generic script error by ParseBlocks on unbalanced brackets, and appended
    /// to by CompileBlocks for each failing block.
    /// </summary>
    public string errors = string.Empty;
    /// <summary>
    /// Set only by ParseBlocks: true when the bracket depth returns to zero by the end of the
    /// source.
    /// </summary>
    Boolean isValid;
    string errorMessage = String.Empty;
    /// <summary>
    /// The block list must exist before ParseBlocks adds to it. Compiling is skipped for unbalanced
    /// brackets, which leaves compileSucceeded true but isValid false.
    /// </summary>
    public SliceScript(string pscript)
    {
        SetSource(pscript);
        SetBlocks(new List<ScriptState>());
        ParseBlocks();
        if (GetIsValid())
            CompileBlocks();
    }
    public string GetSource()
    {
        return this.source;
    }
    public void SetSource(string script)
    {
        this.source = script;
    }
    public List<ScriptState> GetBlocks()
    {
        return this.blocks;
    }
    public void SetBlocks(List<ScriptState> scripts)
    {
        this.blocks = scripts;
    }
    public Boolean GetIsValid()
    {
        return this.isValid;
    }
    public void SetIsValid(Boolean isScript)
    {
        this.isValid = isScript;
    }
    public string GetErrorMessage()
    {
        return this.errorMessage;
    }
    public void SetErrorMessage(string message)
    {
        this.errorMessage = message;
    }

    /// <summary>
    /// Scans the source character by character, tracking bracket depth, and records each outermost
    /// "(...)" span with its brackets included. For example, "G1 Z(1+2)" opens at index 4 and
    /// closes at 8, giving the block "(1+2)".
    /// </summary>
    public void ParseBlocks()
    {
        ScriptState currentScript = new ScriptState();
        // Only the 0-to-1 and 1-to-0 depth changes start and finish a block, so nested brackets
        // stay inside the outer block's text.
        int brackets = 0;
        for (int i = 0; i < GetSource().Length; i++)
        {
            char c = GetSource()[i];
            if (c == '(')
            {
                if (brackets == 0)
                {
                    ScriptState newScr = new ScriptState();
                    // The opening index is stored through SetLineCount and read back through
                    // GetLineCount when the block closes.
                    newScr.SetLineCount(i);
                    currentScript = newScr;
                }
                brackets++;

            }
            else if (c == ')')
            {
                brackets--;
                if (brackets == 0)
                {
                    currentScript.SetColumnCount(i);
                    // The length is end - start + 1, so both brackets are kept; that exact text is
                    // what ApplyPlaceholders later searches for and replaces.
                    currentScript.SetSourceText(GetSource().Substring(currentScript.GetLineCount(), currentScript.GetColumnCount() - currentScript.GetLineCount() + 1));
                    GetBlocks().Add(currentScript);
                }
            }
        }

        // Any nonzero final depth marks the script invalid. Blocks collected before that point
        // stay in the list but are never compiled.
        if (brackets != 0)
        {
            SetIsValid(false);
            SetErrorMessage(ResourceStrings.GetUnbalancedBracketsMessage());
            errors = ResourceStrings.GetScriptErrorMessage();
        }
        else
        {
            SetIsValid(true);
            SetErrorMessage(String.Empty);
        }
    }
    /// <summary>
    /// Compiles every parsed block and stores the script object on its ScriptState, recording how
    /// long each compile took.
    /// </summary>
    public void CompileBlocks()
    {
        foreach (ScriptState u in GetBlocks())
        {
            Stopwatch timer = new Stopwatch();
            timer.Start();
            // Semicolons are stripped from the block text first. The globals type lets script code
            // name CSharpGlobalVar members directly, such as SliceNr or AutoDelay.
            try
            {
                //Compile
                u.SetScript(CSharpScript.Create(u.GetSourceText().Replace(";", string.Empty), options: null, globalsType: typeof(CSharpGlobalVar), assemblyLoader: null));
                u.GetScript().Compile();
            }
            catch (Microsoft.CodeAnalysis.Scripting.CompilationErrorException ex)
            {
                // Only compilation errors are caught. The message is appended and the loop goes
                // on, so errors can hold messages from several blocks.
                errors += ex.Message;
                this.compileSucceeded = false;
            }
            timer.Stop();
            // Compile time in milliseconds is recorded whether or not the block compiled.
            u.SetTimestamp(timer.ElapsedMilliseconds);
        }
    }
    /// <summary>
    /// Builds the text for one slice. It first replaces each script block with its evaluated
    /// result, then replaces every known $-placeholder with a formatted value, in an order that
    /// keeps longer names from being partly overwritten by shorter ones.
    /// </summary>
    public String ApplyPlaceholders(int SliceNr, int SliceCount, PrintProfile printProfile, Machine machineUsed, int exposureTimeReported, int layerTime)
    {
        string returnData = string.Copy(GetSource());
        int autodelay;
        // ZDir is fixed at -1 and goes both to scripts and to the $ZDir placeholder.
        int ZDir = -1;

        // Computes lift-plus-retract time in milliseconds, with each speed treated as a per-minute
        // rate (divided by 60). For example, distance 5 and speed 60 give 1000 * 5 / 1 = 5000; a
        // retract speed of 150 adds 1000 * 5 / 2.5 = 2000, for an autodelay of 7000.
        autodelay=(int)(1000f * printProfile.ZLiftDistance / (printProfile.ZLiftSpeed / 60.0));
        // Bottom layers swap in the bottom lift speed. The retract part below always uses
        // ZLiftSpeedRetract, and the distance is always ZLiftDistance.
        if (SliceNr < printProfile.GetNrOfBottomLayers(machineUsed.Type))
            autodelay = (int)(1000f * printProfile.ZLiftDistance / (printProfile.ZLiftSpeedBottom / 60.0));
        autodelay += (int)(1000f * printProfile.ZLiftDistance / (printProfile.ZLiftSpeedRetract / 60.0));
        Single layerThickness = Workspace.libslicerGlue().GetItemAt(SliceNr).SizeZ;
        // The exposure time comes from the adaptive layer logic for this slice, not from the
        // caller's exposureTimeReported.
        int exTime = Workspace.libslicerGlue().AdaptiveLayerThicknessGetExposureTime(SliceNr, printProfile, machineUsed);
        // If the brackets were unbalanced or any compile failed, no block runs and the block text
        // stays in the output unchanged.
        if (GetIsValid() && compileSucceeded)
        {
            foreach (ScriptState item in GetBlocks())
            {
                // A new globals object is built for each block, so one script cannot see what
                // another script changed.
                CSharpGlobalVar globals = new CSharpGlobalVar
                {
                    LayerThickness = layerThickness,
                    ZLiftDistance = printProfile.ZLiftDistance,
                    ZLiftSpeed = printProfile.ZLiftSpeed,
                    ZBottomSpeed = printProfile.ZLiftSpeedBottom,
                    ZRetractSpeed = printProfile.ZLiftSpeedRetract,
                    ExTime = exTime,
                    ExTimeBottom = printProfile.ExposureTimeBottom,
                    BtmLyrs = printProfile.ExposureNrOfBottomLayers,
                    ZDir = ZDir,
                    SliceNr = SliceNr,
                    SliceCount = SliceCount,
                    AutoDelay = autodelay,
                    ZRetractSpeedBottom = printProfile.ZLiftSpeedRetractBottom,
                    OffTimeBetweenLayers = printProfile.ExposureOffTimeBetweenLayers,
                    OffTimeBetweenLayersBottom = printProfile.ExposureOffTimeBetweenLayersBottom,
                    ZLiftDistanceBottom = printProfile.ZLiftDistanceBottom,
                    ZLiftDistanceFast = printProfile.ZLiftDistanceFast,
                    ZLiftDistanceRetractSlow = printProfile.ZLiftDistanceRetractSlow,
                    ZLiftDistanceRetractFast = printProfile.ZLiftDistanceRetractFast,
                    ZLiftDistanceFastBottom = printProfile.ZLiftDistanceFastBottom,
                    ZLiftDistanceRetractSlowBottom = printProfile.ZLiftDistanceRetractSlowBottom,
                    ZLiftDistanceRetractFastBottom = printProfile.ZLiftDistanceRetractFastBottom,
                    ZLiftSpeedBottom = printProfile.ZLiftSpeedBottom,
                    ZLiftSpeedRetract = printProfile.ZLiftSpeedRetract,
                    ZLiftSpeedRetractBottom = printProfile.ZLiftSpeedRetractBottom,
                    ZLiftSpeedFast = printProfile.ZLiftSpeedFast,
                    ZLiftSpeedFastBottom = printProfile.ZLiftSpeedFastBottom,
                    ZLiftSpeedRetractFast = printProfile.ZLiftSpeedRetractFast,
                    ZLiftSpeedRetractFastBottom = printProfile.ZLiftSpeedRetractFastBottom,

                    RestTimeAfterRetractBottom = printProfile.ExposureOffTimeBetweenLayersBottom,
                    RestTimeBeforeLiftBottom = printProfile.RestTimeBeforeLiftBottom,
                    RestTimeAfterLiftBottom = printProfile.RestTimeAfterLiftBottom,
                    RestTimeAfterRetract = printProfile.ExposureOffTimeBetweenLayers,
                    RestTimeBeforeLift = printProfile.RestTimeBeforeLift,
                    RestTimeAfterLift = printProfile.RestTimeAfterLift,
                    ExposureTransitionLayers = printProfile.TransitionLayers
                };
                //Run Script
                ScriptState<object> scriptState;
                // Blocks synchronously on the asynchronous run through .Result.
                scriptState = item.GetScript().RunAsync(globals).Result;
                // Replaces every occurrence of the block's exact text with the script's return
                // value; for example, the block "(1+2)" becomes "3" throughout.
                returnData = returnData.Replace(item.GetSourceText(), scriptState.ReturnValue.ToString());

            }
        }
        // Fractional values are written with three decimals, so 0.05 becomes "0.050".
        returnData = returnData.Replace("$LayerThickness", layerThickness.ToString("0.000"));
        returnData = returnData.Replace("$ZLiftSpeedBottom", ((float)printProfile.ZLiftSpeedBottom).ToString("0.000"));
        returnData = returnData.Replace("$ZRetractSpeedBottom", ((float)printProfile.ZLiftSpeedRetractBottom).ToString("0.000"));
        returnData = returnData.Replace("$ZLiftSpeedRetractFastBottom", ((float)printProfile.ZLiftSpeedRetractFastBottom).ToString("0.000"));
        returnData = returnData.Replace("$ZRetractSpeedFastBottom", ((float)printProfile.ZLiftSpeedRetractFastBottom).ToString("0.000"));
        returnData = returnData.Replace("$ZLiftSpeedFastBottom", ((float)printProfile.ZLiftSpeedFastBottom).ToString("0.000"));
        returnData = returnData.Replace("$ZLiftSpeedBottom", ((float)printProfile.ZLiftSpeedBottom).ToString("0.000"));
        returnData = returnData.Replace("$ZLiftSpeedRetractFast", ((float)printProfile.ZLiftSpeedRetractFast).ToString("0.000"));
        returnData = returnData.Replace("$ZLiftSpeedRetract", ((float)printProfile.ZLiftSpeedRetract).ToString("0.000"));
        returnData = returnData.Replace("$ZRetractSpeed", ((float)printProfile.ZLiftSpeedRetract).ToString("0.000"));
        returnData = returnData.Replace("$ZLiftSpeedFast", ((float)printProfile.ZLiftSpeedFast).ToString("0.000"));
        // $ZLiftSpeed comes last in this group because it is a prefix of the other speed names.
        // Replacing it earlier would turn "$ZLiftSpeedFast" into a number followed by "Fast".
        returnData = returnData.Replace("$ZLiftSpeed", ((float)printProfile.ZLiftSpeed).ToString("0.000"));

        returnData = returnData.Replace("$ZLiftDistanceRetractFastBottom", ((float)printProfile.ZLiftDistanceRetractFastBottom).ToString("0.000"));
        returnData = returnData.Replace("$ZLiftDistanceRetractSlowBottom", ((float)printProfile.ZLiftDistanceRetractSlowBottom).ToString("0.000"));
        returnData = returnData.Replace("$ZLiftDistanceFastBottom", ((float)printProfile.ZLiftDistanceFastBottom).ToString("0.000"));
        returnData = returnData.Replace("$ZLiftDistanceBottom", ((float)printProfile.ZLiftDistanceBottom).ToString("0.000"));
        returnData = returnData.Replace("$ZLiftDistanceRetractFast", ((float)printProfile.ZLiftDistanceRetractFast).ToString("0.000"));
        returnData = returnData.Replace("$ZLiftDistanceRetractSlow", ((float)printProfile.ZLiftDistanceRetractSlow).ToString("0.000"));
        returnData = returnData.Replace("$ZLiftDistanceFast", ((float)printProfile.ZLiftDistanceFast).ToString("0.000"));
        // The same longest-first order applies to the distance names, which is why the plain
        // $ZLiftDistance is replaced last.
        returnData = returnData.Replace("$ZLiftDistance", ((float)printProfile.ZLiftDistance).ToString("0.000"));

        // Times in this group are written as whole numbers with the "0" format, so 1500.4 becomes
        // "1500".
        returnData = returnData.Replace("$OffTimeBetweenLayersBottom", printProfile.ExposureOffTimeBetweenLayersBottom.ToString("0"));
        returnData = returnData.Replace("$RestTimeBeforeLiftBottom", printProfile.RestTimeBeforeLiftBottom.ToString("0"));
        returnData = returnData.Replace("$RestTimeAfterLiftBottom", printProfile.RestTimeAfterLiftBottom.ToString("0"));
        returnData = returnData.Replace("$OffTimeBetweenLayers", printProfile.ExposureOffTimeBetweenLayers.ToString("0"));
        returnData = returnData.Replace("$RestTimeBeforeLift", printProfile.RestTimeBeforeLift.ToString("0"));
        returnData = returnData.Replace("$RestTimeAfterLift", printProfile.RestTimeAfterLift.ToString("0"));
        returnData = returnData.Replace("$ExposureTransitionLayers", printProfile.TransitionLayers.ToString("0"));

        returnData = returnData.Replace("$IsTransition", exTime.ToString("0"));
        returnData = returnData.Replace("$ExTimeBottom", printProfile.ExposureTimeBottom.ToString("0"));
        returnData = returnData.Replace("$BtmLyrs", printProfile.ExposureNrOfBottomLayers.ToString("0"));
        returnData = returnData.Replace("$ZDir", ZDir.ToString("0"));
        returnData = returnData.Replace("$SliceNr", SliceNr.ToString());
        returnData = returnData.Replace("$SliceCount", SliceCount.ToString());
        returnData = returnData.Replace("$AutoDelay", autodelay.ToString());
        returnData = returnData.Replace("$LayerTime", layerTime.ToString());
        String filename = "no file";
        // Uses the file name of the first loaded model whose type equals the default value; if
        // there is none, the text "no file" is used.
        StlModel firstOrDefault = Workspace.Stls.Where(x => x.getModelType() == default && x.isLoaded()).FirstOrDefault();
        if (firstOrDefault != null)
            filename = firstOrDefault.getFileName();
        returnData = returnData.Replace("$FileName", filename);
        // Print height is divided by 1000 and written with three decimals, so 25000 becomes
        // "25.000".
        returnData = returnData.Replace("$plus100ZLifts", (Workspace.GetPrintHeight() / 1000f).ToString("0.000"));
        returnData = returnData.Replace("$ProfileName", printProfile.PName);
        returnData = returnData.Replace("$Volume", ((float)Workspace.GetModelVolume()).ToString("0.000"));
        returnData = returnData.Replace("$Weight", ((float)Workspace.GetModelWeight()).ToString("0.000"));
        returnData = returnData.Replace("$PixelsX", machineUsed.PixelsX.ToString());
        returnData = returnData.Replace("$PixelsY", machineUsed.PixelsY.ToString());
        returnData = returnData.Replace("$SizeX", ((float)machineUsed.SizeX).ToString("0.000"));
        returnData = returnData.Replace("$SizeY", ((float)machineUsed.SizeY).ToString("0.000"));
        returnData = returnData.Replace("$SizeZ", ((float)machineUsed.SizeZ).ToString("0.000"));

        // The "Sec" variants divide milliseconds by 1000, so 2500 becomes "2.500". They come
        // before the bare names because those names are prefixes of them.
        returnData = returnData.Replace("$ExposureTimeSecBottom", (printProfile.ExposureTimeBottom / 1000f).ToString("0.000"));
        returnData = returnData.Replace("$ExposureTimeSec", (exTime / 1000f).ToString("0.000"));
        // Takes the caller's value as given; ParseDelayValue passes 0 here.
        returnData = returnData.Replace("$ExposureTime", exposureTimeReported.ToString());

        returnData = returnData.Replace("$RestTimeAfterRetractSecBottom", (printProfile.ExposureOffTimeBetweenLayersBottom / 1000f).ToString("0.000"));
        returnData = returnData.Replace("$RestTimeAfterRetractBottom", printProfile.ExposureOffTimeBetweenLayersBottom.ToString("0"));
        returnData = returnData.Replace("$RestTimeAfterRetractSec", (printProfile.ExposureOffTimeBetweenLayers / 1000f).ToString("0.000"));
        returnData = returnData.Replace("$RestTimeAfterRetract", printProfile.ExposureOffTimeBetweenLayers.ToString("0"));

        returnData = returnData.Replace("$PrinterName", machineUsed.Name);
        // Zero-padded to three digits, so slice 7 gives "007"; it must run before
        // $CurrentSliceIndex, which is a prefix of this name.
        returnData = returnData.Replace("$CurrentSliceIndex_1", SliceNr.ToString("000"));
        returnData = returnData.Replace("$CurrentSliceIndex", SliceNr.ToString());
        // One-based slice number, so slice index 7 becomes "8" and its padded form "008".
        int sliceiindexone = SliceNr + 1;
        returnData = returnData.Replace("$CurrentSliceNumber_1", sliceiindexone.ToString("000"));
        returnData = returnData.Replace("$CurrentSliceNumber", sliceiindexone.ToString());

        // Each custom key is replaced only when set, as "$custom:" followed by the key and a value
        // with one decimal, for example "2.5".
        if (!String.IsNullOrEmpty(printProfile.CustomSetting1Key))
            returnData = returnData.Replace("$custom:" + printProfile.CustomSetting1Key, printProfile.CustomSetting1.ToString("0.0"));
        if (!String.IsNullOrEmpty(printProfile.CustomSetting2Key))
            returnData = returnData.Replace("$custom:" + printProfile.CustomSetting2Key, printProfile.CustomSetting2.ToString("0.0"));
        if (!String.IsNullOrEmpty(printProfile.CustomSetting3Key))
            returnData = returnData.Replace("$custom:" + printProfile.CustomSetting3Key, printProfile.CustomSetting3.ToString("0.0"));
        if (!String.IsNullOrEmpty(printProfile.CustomSetting4Key))
            returnData = returnData.Replace("$custom:" + printProfile.CustomSetting4Key, printProfile.CustomSetting4.ToString("0.0"));
        if (!String.IsNullOrEmpty(printProfile.CustomSetting5Key))
            returnData = returnData.Replace("$custom:" + printProfile.CustomSetting5Key, printProfile.CustomSetting5.ToString("0.0"));
        return returnData;
    }
    /// <summary>
    /// Extracts a per-layer time from the template. It returns a number only when the substituted
    /// line starts with LAYERTIMEMS or LAYERTIMESEC followed by an integer; otherwise it returns 0.
    /// </summary>
    public int ParseDelayValue(int SliceNr, int SliceCount, PrintProfile printProfile, Machine machineUsed)
    {
        // An empty source, or a source that starts with ';' and contains neither keyword, returns
        // 0 without substituting anything.
        if (GetSource().Length == 0 || (GetSource()[0] == ';' && !GetSource().Contains("LAYERTIMEMS") && !GetSource().Contains("LAYERTIMESEC")))
            return 0;
        // Exposure and layer time are passed as 0, so $ExposureTime and $LayerTime become "0" in
        // the text examined here.
        string createdText = ApplyPlaceholders(SliceNr, SliceCount, printProfile, machineUsed, 0, 0);
        string createdLine = string.Copy(createdText).Trim();// Copy it.
        // For multi-line sources without a keyword, only the first non-empty segment before a ';'
        // is kept.
        if (GetSource().Contains("\r\n"))
        {
            if (!GetSource().Contains("LAYERTIMEMS") && !GetSource().Contains("LAYERTIMESEC"))
                createdLine = createdText.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries)[0].Trim();
        }
        if (createdLine.Contains("LAYERTIMEMS"))
        {
            // The keyword must open the trimmed line; a line that only contains it elsewhere
            // returns 0. Its length is always at least the keyword's length, so the Substring
            // cannot run short.
            if (string.Copy(createdLine).Substring(0, 11).Equals("LAYERTIMEMS"))//Get the first few characters
            {
                int x = 0;
                // Removing the keyword from "LAYERTIMEMS 1500" leaves " 1500", which parses as
                // 1500 because leading spaces are allowed. "LAYERTIMEMS 1.5", or any text after
                // the number, fails to parse and gives 0.
                if (int.TryParse(createdLine.Replace("LAYERTIMEMS", string.Empty), out x))
                    return x;
                else
                    return 0;
            }
            return 0;
        }
        else if (createdLine.Contains("LAYERTIMESEC"))
        {
            if (string.Copy(createdLine).Substring(0, 12).Equals("LAYERTIMESEC"))//Get the first few characters
            {
                int x = 0;
                // The seconds figure is returned as parsed, with no conversion, so "LAYERTIMESEC
                // 2" returns 2.
                if (int.TryParse(createdLine.Replace("LAYERTIMESEC", string.Empty), out x))
                    return x;
                else
                    return 0;
            }
            return 0;
        }
        return 0;
    }
}
