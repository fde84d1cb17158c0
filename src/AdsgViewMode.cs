/*
 * Defines view commands, small icon scenes, a shader program and the presenter behind the language
 * and settings dialog. The two view commands change workspace state, either the input mode or the
 * default view style, and then redraw the canvas. The icon painters draw shapes through SceneBase
 * helpers, using coordinates between 0 and 1. The shader class assembles its sources in its
 * constructor and must be bound before Apply sets uniforms. The presenter wires the view's
 * handlers, starts an asynchronous file list load whose callbacks push view updates through
 * ItemCommands.QueueAction, and on accept applies the chosen settings file, language and UI style
 * before saving.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using SkiaSharp;

[CommandAttribute(SettingsCategory.View, "Normal view mode. Views supports as spheres and cylinders.", 0)]
sealed class NormalViewMode : ModeTool
{
    public NormalViewMode() : base(StringTable.GetString(-1394806002))
    {
        SetText(StringTable.GetString(-1394865553));

        SetToolTip(StringTable.GetString(-1394865553));

        SetImage(BitmapCache.GetCachedBitmap058());

        // This command is not checkable, unlike the wireframe command, which marks itself checked
        // when executed.
        SetCheckable(false);
    }

    [FlagAttribute((byte)1)]
    protected override void OnExecute(EventArgs e)
    {
        base.OnExecute(e);

        ActivateTool();

        // The input mode is set after the tool is activated, and the redraw that follows shows the
        // new mode.
        Workspace.InputModeCurrent = ToolMode2.Normal;

        AppHost.GetStorage().Canvas.Redraw(false);
    }
}

[CommandAttribute(SettingsCategory.View, "Wireframe: draws only the triangle borders.", 0)]
sealed class WireframeViewMode : PanelResetter
{

    public WireframeViewMode()
        : base(StringTable.GetString(-1394805849))
    {
        SetText(StringTable.GetString(-1394845629));

        SetToolTip(StringTable.GetString(-1394845629));

        SetImage(BitmapCache.GetCachedBitmap020());

        // F6 runs this command from the keyboard.
        SetShortcut(MiteZa.fservices.KeyService.FKey.F6);
    }

    [FlagAttribute((byte)1)]
    protected override void OnExecute(EventArgs e)
    {
        base.OnExecute(e);

        // Panels are reset before the view style changes, using the helper inherited from
        // PanelResetter.
        ResetPanels();

        Workspace.DefaultViewStyle = ViewStyle.Wireframe;

        // Marks the command as checked so the UI shows wireframe as the active style.
        SetChecked(true);

        AppHost.GetStorage().Canvas.Redraw(false);
    }
}


sealed class SphereIconPainter : SceneBase
{
    public SphereIconPainter(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        DrawLabel(SKColors.Black, titleText, 0F, 0F, 1F, false);

        DrawRectangle(0.1f, 0.8f, 0.8f, 0.1f, SKColors.Black, false, 1F);

        // Draws a triangle in the button color with corners (0.45, 0.45), (0.95, 0.45) and (0.7,
        // 0.8).
        DrawPolygon(
            new SKPoint[] {
                new SKPoint(0.45F, 0.45F),
                new SKPoint(0.95F, 0.45F),
                new SKPoint(0.7f, 0.8f)
            },
            RenderDefaults.GetButtonColor(), false, StringTable.GetString(-1394830532));
    }
}

sealed class CylinderIconPainter : SceneBase
{
    public CylinderIconPainter(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        // These three lines form the left side, right side and top edge of a box spanning x 0.05
        // to 0.95 and y 0.45 to 0.95. No bottom edge is drawn.
        DrawLine(0.05f, 0.45f, 0.05f, 0.95f, SKColors.Black, 2f);
        DrawLine(0.95f, 0.45f, 0.95f, 0.95f, SKColors.Black, 2f);
        DrawLine(0.05f, 0.45f, 0.95f, 0.45f, SKColors.Black, 2f);

        // The two black triangles meet at (0.5, 0.45) on the top edge, one at each upper corner of
        // the box.
        DrawPolygon(
            new SKPoint[] {
                new SKPoint(0.05F, 0.45F),
                new SKPoint(0.5f, 0.45f),
                new SKPoint(0.05f, 0.65f)
            },
            SKColors.Black, false, StringTable.GetString(-1394830532));

        DrawPolygon(
            new SKPoint[] {
                new SKPoint(0.5f, 0.45f),
                new SKPoint(0.95f, 0.45f),
                new SKPoint(0.95f, 0.65f)
            },
            SKColors.Black, false, StringTable.GetString(-1394830532));

        // This is the sphere icon's triangle moved up by 0.4, so (0.45, 0.45) becomes (0.45,
        // 0.05).
        DrawPolygon(
            new SKPoint[] {
                new SKPoint(0.45F, 0.05F),
                new SKPoint(0.95F, 0.05F),
                new SKPoint(0.7f, 0.4f)
            },
            RenderDefaults.GetButtonColor(), false, StringTable.GetString(-1394830532));
    }
}


sealed class ToolSettingsPage : ShaderProgram2
{
    public ToolSettingsPage()
        : base(StringTable.GetString(-1394765540))
    {
        // Each source is its prefix, then the shared defaultHeader, then its body, so the header
        // always sits between the two table strings.
        string vertexSource = StringTable.GetString(-1394851690) + ShaderProgram2.defaultHeader + StringTable.GetString(-1394762002);

        string fragmentSource = StringTable.GetString(-1394848179) + ShaderProgram2.defaultHeader + StringTable.GetString(-1394761949);

        // The vertex shader is registered together with a list of two attribute names.
        AddVertexShader(vertexSource, new string[]
        {
            StringTable.GetString(-1394847968),
            StringTable.GetString(-1394754483)
        });

        AddFragmentShader(fragmentSource);

        // Five uniform names are declared. The first is the same name Apply uses for the matrix.
        SetUniformNames(new string[]
        {
            StringTable.GetString(-1394847986),
            StringTable.GetString(-1394851066),
            StringTable.GetString(-1394851064),
            StringTable.GetString(-1394851628),
            StringTable.GetString(-1394851645)
        });
    }

    public void Apply(Matrix4 matrix)
    {
        // The program is bound first so the uniform writes that follow go to this program.
        this.Bind();

        this.SetUniform(StringTable.GetString(-1394847986), matrix);

        this.SetDefaultUniforms();

        this.SetTransformUniforms();
    }
}


[FlagAttribute2((byte)0)]
[FlagAttribute((byte)1)]
sealed class LanguageSettingsPresenter : PresenterBase
{
    private readonly ILocalizationSettings settings;

    /// <summary>
    /// Stays null until the file list arrives. Item 0 in the view is the default entry, so the file
    /// at index i appears as item i + 1.
    /// </summary>
    public List<UploadedFile> loadedFiles;

    public LanguageSettingsPresenter(ILocalizationSettings view)
    {
        this.settings = view;

        view.AddAcceptHandler(this.OnAccepted);

        view.AddCancelHandler(this.OnCloseRequested);

        view.SetLanguageChangedHandler(this.OnLanguageChanged);

        view.SetAvailableLanguages(Workspace.Cultures);

        // First throws InvalidOperationException if no culture's Name matches the table string.
        view.SetSelectedLanguage(Workspace.Cultures.Where(fl => fl.Name == StringTable.GetString(-1394819962)).First());

        PrintJob fileListJob = new PrintJob();

        view.SetStatusText(ResourceStrings.GetLoadingText());

        fileListJob.StartLoading(OnStatusReceived, OnFileListLoaded, 300);

        // Until loading finishes, the list holds only the default entry.
        view.SetItemNames(new List<string>() { ResourceStrings.GetDefaultItemText() });

        view.SelectedPageIndex = 0;
    }

    private void OnLanguageChanged(object sender, EventArgs e)
    {
        // Cultures are matched by their three-letter ISO language name, not by their full Name.
        CultureInfo selectedCulture = (from culture in Workspace.Cultures
                                       where culture.ThreeLetterISOLanguageName == this.settings.GetSelectedLanguage().ThreeLetterISOLanguageName
                                       select culture).FirstOrDefault();

        // After the current thread's UI culture changes, ApplyLocalizedText lets the view reload
        // its strings in the new language.
        Thread.CurrentThread.CurrentUICulture = selectedCulture;

        this.settings.ApplyLocalizedText();
    }

    private void OnCloseRequested(object sender, EventArgs e)
    {
    }

    private void OnAccepted(object sender, EventArgs e)
    {
        // Index 0 is the default entry, which has no file. For example, index 2 reads
        // loadedFiles[1].
        if (this.settings.SelectedPageIndex != 0)
        {
            byte[] selectedFileBytes = loadedFiles[this.settings.SelectedPageIndex - 1].GetFileBytes();

            if (loadedFiles != null)
            {
                Workspace.ApplySettings(PrintJob.ParseSettings(selectedFileBytes));
            }
        }

        // The language is stored by culture Name, the first-time flag is set, and everything is
        // saved with an empty string as the second argument.
        Workspace.GetSettings().SetLanguage(this.settings.GetSelectedLanguage().Name);
        // A checked default option keeps the default style (Advanced); unchecked gives Basic.
        Workspace.GetSettings().UIStyle = this.settings.IsDefaultChecked ? MiteZa.code.UIStyle.Advanced : MiteZa.code.UIStyle.Basic;
        Workspace.GetSettings().ShownLanguageSelectionFirstTime = true;

        PrintJob.SaveSettings(Workspace.GetSettings(), string.Empty);
    }

    public void RunInitialization()
    {
        this.settings.ShowDialog();
    }

    public void OnStatusReceived(string message, int errorCode, int processId, string details)
    {
        // Loader callbacks can arrive after the dialog is gone, so a disposed view is skipped.
        if (this.settings.IsDisposed())
            return;

        // The status update is queued through ItemCommands.QueueAction rather than applied to the
        // view inside the callback.
        ItemCommands.QueueAction(() => this.settings.SetStatusText(message));
    }

    public void OnFileListLoaded(bool isCancelled, object payload, string errorMessage)
    {
        if (this.settings.IsDisposed())
            return;

        ItemCommands.QueueAction(
            () =>
            {
                // The status text is cleared first, so a cancel or an error also removes the
                // loading text.
                this.settings.SetStatusText(string.Empty);

                if (isCancelled)
                {
                    return;
                }

                if (!string.IsNullOrEmpty(errorMessage))
                {
                    // A non-empty error message goes to AppHost.GetTheme().Delete, and the list is
                    // left unchanged.
                    AppHost.GetTheme().Delete(errorMessage);
                    return;
                }

                if (payload != null)
                {
                    // The cast throws InvalidCastException if the payload is not a
                    // List<UploadedFile>.
                    this.loadedFiles = (List<UploadedFile>)payload;

                    List<string> itemNames = new List<string>() { ResourceStrings.GetDefaultItemText() };

                    // An empty list still replaces loadedFiles, but the view keeps its
                    // default-only item list.
                    if (this.loadedFiles.Count > 0)
                    {
                        foreach (UploadedFile file in this.loadedFiles)
                        {
                            itemNames.Add(file.Name);
                        }

                        this.settings.SetItemNames(itemNames);
                        this.settings.SelectedPageIndex = 0;
                    }
                }
            });
    }
}


sealed class CircleIconPainter : SceneBase
{
    public CircleIconPainter(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        // Draws a rectangle from the origin with filled set to true.
        DrawRectangle(0f, 0f, 0.9f, 0.9f, SKColors.Black, true, 1f);

        // Draws a red dot at (0.2, 0.2) with size 0.2.
        DrawDot(new SKPoint(0.2f, 0.2f), 0.2f, SKColors.Red, false);
    }
}
