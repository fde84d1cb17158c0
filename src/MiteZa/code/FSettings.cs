using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace MiteZa.code
{
    /// <summary>
    /// settings object, it is serialized and saved/loaded! 
    /// Belongs to the settings window and must therefore always have a property. 
    /// This is the reason for the many many settings! 
    /// </summary>
    [Serializable]
    public sealed class FSettings
    {
        /// <summary>
        /// This is not set in the constructor and starts at 0.
        /// </summary>
        public int Version;

        public FSettings()
        {
            UIStyle = UIStyle.Advanced;
            // This default of 3 lies inside the 1 to 5 range of the speed slider.
            Mouse3DSpeed = 3;
            Mouse3DCameraMode = false;
            Mouse3DLockHorizon = false;
            HideMachineAndPartListWhenEnteringTool = true;
            OpenDialogFilterIndex = 1;
            SaveDialogFilterIndex = 1;
            UITransformations = string.Empty;
            UIScale = string.Empty;
            UIAddFloor = string.Empty;
            UICopy = string.Empty;
            UIMirror = string.Empty;
            UINesting = string.Empty;
            fculture = MiteZa.fsettings.FCulture.en_GB;
            testcolor = SkiaSharp.SKColors.Red;
            // The display name is read from the string table, not written as a literal.
            Name = StringTable.GetString(-1394826570);

            // The list starts empty so that code adding machines never meets null on a fresh
            // settings object.
            Machines2 = new List<MiteZa.fsettings.Machine>();
            // Empty until the first start seeds the default toolbars (ToolBarRegistry.ApplyToolBars).
            ToolBars = new List<MiteZa.fsettings.FToolbar>();

            UseShader = true;
            AntiAliasingInterface = MiteZa.fsettings.AntiAliasing.four;

            MeshDetail = 0;
            TileSlicing = false;
            TileShowBorder = false;
            UseWindowsMediaImaging = false;
            LogOpenGLErrors = false;
            PointShaderOn = true;
            HighLightOnMouseOver = true;
            // With the counts below, a default measurement grid has 8 × 6 = 48 points.
            NumberMeasurePointsX = 8;
            NumberMeasurePointsY = 6;
            SpacialValues = StringTable.GetString(-1394826588);
            SpacialMeasurements = StringTable.GetString(-1394826259);


            CenterImportedObject = true;
            SelectImportedObject = true;
            ChooseMachineOnStartup = true;
            SelectLastUsedMachineOnStartUp = true;
            ImportPlacement = ImportPartPlacement.AutoArrange;
            AutoScaleOnImport = false;
            CheckForUpdates = true;
            ImportMeshReCalculateNormals = true;

            // The 5 mm grid size lies inside the 0 to 100 mm range on GridSizeMm.
            GridSizeMm = 5;
            GridSnapDistance = 5;
            GridSnapAngle = 45;
            GridSnap = false;
            LiveSupportHelp = false;

            GumballDisplayValues = true;
            DrawSupportNormals = false;
            DrawSupportPoints = false;
            DrawAxis = true;
            RotateAroundCenterBuildTable = true;
            DrawBuildBoxArea = true;
            DrawCrossSection = true;
            DrawGroundshapes = false;
            DrawGrid = true;
            DrawInkjetSwaths = false;
            DrawCriticalArea = true;
            DrawSizes = true;

            DrawSupportNormals = false;
            DrawSupportPoints = false;

            // Right click menu settings
            ContextMenuEnabled = true;
            // This default of 200 lies inside the 150 to 1000 ms range on the property.
            ContextMenuRightClickSpeedMs = 200;
            // Slice settings
            SliceTrackBarDouble = false;

            DrawOutsideBuildTableWarning = true;

            DrawMachinePlatform = true;

            MoveToHeightEnteringSupportMode = false;
            MoveToHeightEnteringSupportModeHeight = 10;
            PerspectiveViewEnteringSupportMode = true;

            CustomColors = string.Empty;
            // Colors come from RenderDefaults, while their int partners stay 0. A load without
            // saved ints therefore keeps or re-derives the defaults rather than replacing them.
            BackgroundColor = RenderDefaults.GetBackgroundColor();
            BuildTableColor = RenderDefaults.GetHighlightColor();
            GridColor = RenderDefaults.GetBorderColor();

            XAxisColor = RenderDefaults.GetShadowColor();
            YAxisColor = RenderDefaults.GetGridColor();
            ZAxisColor = RenderDefaults.GetSelectionColor();

            XGumballColor = RenderDefaults.GetHoverColor();
            YGumballColor = RenderDefaults.GetPressedColor();
            ZGumballColor = RenderDefaults.GetDisabledColor();
            PlaneGumballColor = RenderDefaults.GetLinkColor();

            ObjectDefaultColor = RenderDefaults.GetFrameColor();
            SelectionColor = RenderDefaults.GetLabelColor();

            NodeColor = RenderDefaults.GetTrackColor();
            NodeLineColor = RenderDefaults.GetThumbColor();

            CrossSectionColor = RenderDefaults.GetErrorColor();

            CreaseColor = SkiaSharp.SKColors.Black;
            // Thickness 1 is the lower bound of the 1 to 5 range on CreaseLineThickness.
            CreaseLineThickness = 1.0f;
            DrawCreases = false;
            // A 30 degree crease angle lies inside the 5 to 90 degree range on CreaseAngle.
            CreaseAngle = 30.0f;

            BuildPlatformColor = RenderDefaults.GetMarkerColor();

            ZMinimaColor = RenderDefaults.GetFillColor();
            CupColor = RenderDefaults.GetAltBackgroundColor();
            IslandColor = RenderDefaults.GetOutlineColor();

            IntersectingSupportColor = RenderDefaults.GetAltHighlightColor();
            LinkedCopyColor = RenderDefaults.GetAltBorderColor();

            // Each sprue type gets its own settings object, so none of them is null on a fresh
            // instance.
            SprueSingleSettings = new MiteZa.objects.FSprueSingleSettings();
            SprueMultiSettings = new MiteZa.objects.FSprueMultiSettings();
            SprueMulti2Settings = new MiteZa.objects.FSprueMulti2Settings();
            SprueBarSettings = new MiteZa.objects.FSprueBarSettings();
            SprueReservoirInternalSettings = new MiteZa.objects.FSprueReservoirInternalSettings();
            SprueStarInternalSettings = new MiteZa.objects.FSprueStarInternalSettings();
            SprueLongSettings = new MiteZa.objects.FSprueLongSettings();
            SprueRingSettings = new MiteZa.objects.FSprueRingSettings();

            FinishSupportingShowMeshJoinWarning = true;
            ShownLanguageSelectionFirstTime = false;
            FinishInfillShowTip = true;
            // The white label names start empty. Only the brand defaults fill them.
            lpWindowName = string.Empty;
            lpClassName = string.Empty;
        }

        #region general

        /// <summary>
        /// Language of the application
        /// </summary>
        [Command("Language", SettingsCategory.General, "Language of the application. Requires a restart if changed.", 0)]
        [EnumSetting("InterfaceLanguage", null, SettingTier.General, ModelMesh.InterfaceLanguage, typeof(MiteZa.fsettings.FCulture), RequiresRestart = true)]
        public MiteZa.fsettings.FCulture fculture { get; set; }

        /// <summary>
        /// Layout of the interface basic or advanced.
        /// Basic only contains the toolbelt with the common used commands
        /// Advanced contains all toolbars and more advanced stuff.
        /// </summary>
        [Command("Interface layout", SettingsCategory.General, "Interface layout. Basic only contains the necessary tools for normal operation flow. The \ntool belt for this can be customized. Advanced mode contains toolbars and more advanced tools.", 0)]
        [EnumSetting("ChooseInterfaceLayout", "BasicAdvancedInterfaceDesc", SettingTier.General, ModelMesh.Layout, typeof(UIStyle), RequiresRestart = true)]
        public UIStyle UIStyle { get; set; }

        /// <summary>
        /// determines if the viewport toolbar should be on the left or top
        /// left will cause the tools to be grouped in panels
        /// </summary>
        [Command("Toolbar location", SettingsCategory.General, "Toolbar location in advanced mode. Left or Top. Left automatically groups the commands.", 0)]
        [ToggleChoice("ToolBarLeft", "ToolBarTop", null, SettingTier.General, ModelMesh.Toolbar, RequiresRestart = true)]
        public bool ToolBarOnLeft { get; set; }

        /// <summary>
        /// determines if the tool panels should be on the left or right
        /// by default it are the machine/part selection panels, profile selection etc.
        /// </summary>
        [Command("Tool panels location", SettingsCategory.General, "Tool panels location in advanced mode. The tool panels contain the machine selection, part lists, support profile selection and all command toolpanels. Right (default) or left.", 0)]
        [ToggleChoice("ToolPanelsLeft", "ToolPanelsRight", "ToolPanelsDesc", SettingTier.General, ModelMesh.Layout, RequiresRestart = true)]
        public bool ToolPanelsOnLeft { get; set; }

        /// <summary>
        /// Collapse machine and parts panel when entering a tool
        /// </summary>
        [BoolSetting("CollapseMachineAndPartListWhenEnteringTool", null, SettingTier.General, ModelMesh.Toolbar, false)]
        [Command("Hide machine and part panel entering tool", SettingsCategory.General, "Collapse the machine and parts panel when entering a tool. This can provide more space and focus.", 0)]
        public bool HideMachineAndPartListWhenEnteringTool { get; set; }

        /// <summary>
        /// Check for updates (machines and software)
        /// </summary>
        [BoolSetting("CheckForUpdatesOnStartup", null, SettingTier.General, ModelMesh.StartUp, false)]
        [Command("Check for updates", SettingsCategory.General, "Check for updates on machines or the software at startup. Requires internet connection", 0)]
        public bool CheckForUpdates { get; set; }

        /// <summary>
        /// Show machine selection at Startup
        /// </summary>
        [Command("Machine selection at startup", SettingsCategory.General, "Show the machine dialog at startup.", 0)]
        [BoolSetting("MachineSelectionAtStartup", null, SettingTier.General, ModelMesh.StartUp, false)]
        public bool ChooseMachineOnStartup { get; set; }

        /// <summary>
        /// Select the last used machine at startup. 
        /// Selects the default machine if false
        /// If there is no default machine selected it will select the first
        /// </summary>
        [Command("Machine selection", SettingsCategory.General, "Select the last used machine at startup or the default machine and profile. If no default is set it will take the first.", 0)]
        [ToggleChoice("SelectLastUsedMachineOnStartUp", "SelectDefaultMachineOnStartUp", null, SettingTier.General, ModelMesh.StartUp, Indented = true)]
        public bool SelectLastUsedMachineOnStartUp { get; set; }

        /// <summary>
        /// Should we override the default number of decimal digits used?
        /// </summary>
        [BoolSetting("NumericInputDecimalsOverride", null, SettingTier.General, ModelMesh.Units, false)]
        [Command("Numeric input boxes decimal digits", SettingsCategory.General, "Activate this to override the default amount of decimals in numeric input boxes with your custom value. This will apply to all numeric input boxes that don't expect integer values", 0)]
        public bool NumericInputDecimalsOverride { get; set; }

        /// <summary>
        /// The custom number of the digits used if NumericInputDecimalsOverride is true
        /// </summary>
        [MeshDimensions("NumericInputDecimals", "NumericInputDecimalsDesc", SettingTier.General, ModelMesh.Units, 0, 0d, 5d, 1d, "-", Indented = true)]
        public int NumericInputDecimals { get; set; } = 2;

        #endregion

        #region viewport

        /// <summary>
        /// enable gridsnap manipulation and more moving/rotation control using translation control
        /// </summary>
        [BoolSetting("GridSnap", "GridSnapDesc", SettingTier.Viewport, ModelMesh.ObjectManipulator, false)]
        [Command("Object manipulator", SettingsCategory.Viewport, "The object manipulator is used to move/rotate objects. \nYou can activate gridsnap. This will cause parts to be translated/rotated by discrete steps. You can opt as well to display translation amounts when moving objects.\nWith the option to drag a part on the XY plane you can move objects over the build platform by holding your mouse down on them. If you activate 'limit drag on platform' \nthe parts will not move outside the printable area, including optional dead zone. \n", 0)]
        public bool GridSnap { get; set; }

        /// <summary>
        /// The distance in mm to snap to
        /// </summary>
        [MeshDimensions("GridSnapDistance", "GridSnapDistanceDesc", SettingTier.Viewport, ModelMesh.ObjectManipulator, 2, 0.1, 1000d, 1d, "mm")]
        public float GridSnapDistance { get; set; }

        /// <summary>
        /// The allowed gridsnap angle
        /// </summary>
        [MeshDimensions("RotationalSnap", "RotationalSnapDesc", SettingTier.Viewport, ModelMesh.ObjectManipulator, 2, 0.1, 360d, 1d, "°")]
        public float GridSnapAngle { get; set; }

        /// <summary>
        /// The display of the gumball, shows values of the changed parameter
        /// </summary>
        [BoolSetting("GumballDisplayValues", "GumballDisplayValuesDesc", SettingTier.Viewport, ModelMesh.ObjectManipulator, false)]
        public bool GumballDisplayValues { get; set; }

        /// <summary>
        /// Higlight objects where the mouse is over
        /// </summary>
        [BoolSetting("HighLightOnMouseOver", null, SettingTier.Viewport, ModelMesh.ObjectManipulator, false)]
        public bool HighLightOnMouseOver { get; set; }

        /// <summary>
        /// Drag a part over the XY plane while the mouse is held down on it
        /// </summary>
        [BoolSetting("DragPartOnMouseDown", null, SettingTier.Viewport, ModelMesh.ObjectManipulator, false)]
        public bool DragPartXYOnMouseDown { get; set; }

        /// <summary>
        /// Keep dragged parts inside the printable area
        /// </summary>
        [BoolSetting("LimitDragToBuildPlatform", null, SettingTier.Viewport, ModelMesh.ObjectManipulator, false)]
        public bool LimitDragToBuildPlatform { get; set; }

        /// <summary>
        /// Right click menu enabled
        /// </summary>
        [BoolSetting("ContextMenuEnabled", null, SettingTier.Viewport, ModelMesh.RightClickMenu, false)]
        [Command("Right click menu", SettingsCategory.Viewport, "The right click menu allows you to quickly access commands on parts or supports. \nThe right click speed determines how fast you should click for the menu to popup. If you notice unwanted popups of the menu you can lower the speed.", 0)]
        public bool ContextMenuEnabled { get; set; }

        /// <summary>
        /// Right-Click and release should popup a menu. After this speed (ms) the click
        /// must be released for popup.
        /// </summary>
        [MeshDimensions("RightClickSpeed", "RightClickSpeedDesc", SettingTier.Viewport, ModelMesh.RightClickMenu, 0, 150d, 1000d, 10d, "ms")]
        public int ContextMenuRightClickSpeedMs { get; set; }

        /// <summary>
        /// Go into the last applicable command quickly
        /// </summary>
        [Command("Last command", SettingsCategory.Viewport, "This checkbox enables going into the last applicable command quickly. For example into single support mode when you just exited. This saves you a mouse move and click.", 0)]
        [BoolSetting("LastCommandOnRightClick", null, SettingTier.Viewport, ModelMesh.LastCommand, false)]
        public bool RightClickLastCommand { get; set; }

        /// <summary>
        /// Bounding Box display for during dragging
        /// </summary>
        [Command("Performance", SettingsCategory.Viewport, "When you are not happy with the display performance you can opt to display just the boundingboxes of meshes in your project. They will be displayed during dragging and viewport manipulation to speed up the drawing.", 0)]
        [BoolSetting("BoundingBoxDuringDrag", null, SettingTier.Viewport, ModelMesh.Performance, false)]
        public bool BoundingBoxDuringDrag { get; set; }

        /// <summary>
        /// Bounding Box display during pan/zoom/rotate
        /// </summary>
        [BoolSetting("BoundingBoxDuringRotatePanZoom", null, SettingTier.Viewport, ModelMesh.Performance, false)]
        public bool BoundingBoxDuringRotatePanZoom { get; set; }

        /// <summary>
        /// Bounding Box Display linked copies
        /// </summary>
        [BoolSetting("BoundingBoxForLinkedCopies", null, SettingTier.Viewport, ModelMesh.Performance, false)]
        public bool BoundingBoxLinkedCopies { get; set; }

        /// <summary>
        /// Hold lock object for local rotations
        /// </summary>
        [BoolSetting("Mouse3DLockHorizon", null, SettingTier.Viewport, ModelMesh.Mouse3D, false)]
        [Command("3D Mouse", SettingsCategory.Viewport, "When using a 3D Mouse there are some user preferences. Object mode emulates your parts like they are in your hand. Camera mode is the exact opposite as if you are controlling the camera. You can lock the horizon if that feels easier. ", 0)]
        public bool Mouse3DLockHorizon { get; set; }

        /// <summary>
        /// Use camera mode instead of object mode for rotations
        /// </summary>
        [ToggleChoice("Mouse3DCameraMode", "Mouse3DObjectMode", null, SettingTier.Viewport, ModelMesh.Mouse3D)]
        public bool Mouse3DCameraMode { get; set; }

        /// <summary>
        /// Move speed of the mouse
        /// </summary>
        [RangeSetting("Mouse3DSpeed", null, SettingTier.Viewport, ModelMesh.Mouse3D, 1, 5, 1, "Mouse3DSpeedMin", "Mouse3DSpeedMax")]
        public int Mouse3DSpeed { get; set; }

        /// <summary>
        /// Slicebar behaves as a two sided slider. Slice from bottom till top (else slice a portion in the middle)
        /// </summary>
        [BoolSetting("SliceTrackBarDouble", null, SettingTier.Viewport, ModelMesh.SliceTrackBar, false)]
        [Command("Slice trackbar", SettingsCategory.Viewport, "By default the trackbar in the view is a single trackbar. With this settings you can make it a double trackbar to clip your models from the bottom as well.", 0)]
        public bool SliceTrackBarDouble { get; set; }

        #endregion

        #region toolbars

        [Command("Toolsets", SettingsCategory.ToolBelt, "The tool sets is where you setup the toolbars, toolbelt and menu commands of the application. \nEach tool set contains a set of commands. In the top you select the active tool set which then loads in the left list. \nThe list on the right shows all available commands. You can also create new menu's/toolbars this way. \nThe 'file' and 'tool belt' tool sets are required and can't be deleted. \nYou can use the left/right buttons to add/remove tools from the tool set. You can use the Up/Down buttons to change the order of commands.\nFor changes a program restart is required.\n", 0)]
        public List<MiteZa.fsettings.FToolbar> ToolBars { get; set; }

        /// <summary>
        /// This has no settings attribute, so it does not appear in the settings window.
        /// </summary>
        public bool ToolBarIsSetup { get; set; }

        #endregion

        #region appearance

        /// <summary>
        /// Uses random colors for loaded parts
        /// If false uses the color given in the job or standard grey color
        /// </summary>
        [BoolSetting("RandomColors", "RandomColorsDesc", SettingTier.Appearance, ModelMesh.PartColor, false)]
        [Command("Colors", SettingsCategory.Appearance, "These colors set the look and feel of your viewport. \nFor parts you can use a random part color or opt to use the material colors set in the print profiles. Drawing objects gray outside the build \nplatform helps you to identify parts that might not be printed.", 0)]
        public bool RandomColors { get; set; }

        /// <summary>
        /// Use the material colors set in the print profile
        /// </summary>
        [BoolSetting("UseMaterialColors", "UseMaterialColorsDesc", SettingTier.Appearance, ModelMesh.PartColor, false)]
        public bool UseMaterialColors { get; set; }

        /// <summary>
        /// Custom colors as a ;-seperated list of color format #aarrggbb
        /// </summary>
        public string CustomColors { get; set; }

        /// <summary>
        /// Show the platform or only the supports
        /// </summary>
        public bool DrawMachinePlatform { get; set; }

        /// <summary>
        /// Background color
        /// </summary>
        [LabeledItem("BackgroundColor", null, SettingTier.Appearance, ModelMesh.Colors, "")]
        public SkiaSharp.SKColor BackgroundColor { get; set; }

        /// <summary>
        /// Grid line color
        /// </summary>
        [LabeledItem("GridLineColor", null, SettingTier.Appearance, ModelMesh.Colors, "")]
        public SkiaSharp.SKColor GridColor { get; set; }

        /// <summary>
        /// Build table color
        /// </summary>
        [LabeledItem("BuildTableColor", null, SettingTier.Appearance, ModelMesh.Colors, "")]
        public SkiaSharp.SKColor BuildTableColor { get; set; }

        /// <summary>
        /// X Axes color
        /// </summary>
        [LabeledItem("AxesColor", null, SettingTier.Appearance, ModelMesh.Colors, "X")]
        public SkiaSharp.SKColor XAxisColor { get; set; }

        /// <summary>
        /// Y Axes color
        /// </summary>
        [LabeledItem("AxesColor", null, SettingTier.Appearance, ModelMesh.Colors, "Y")]
        public SkiaSharp.SKColor YAxisColor { get; set; }

        /// <summary>
        /// Z Axes color
        /// </summary>
        [LabeledItem("AxesColor", null, SettingTier.Appearance, ModelMesh.Colors, "Z")]
        public SkiaSharp.SKColor ZAxisColor { get; set; }

        /// <summary>
        /// Gumball axes colors
        /// </summary>
        [LabeledItem("GumballColor", null, SettingTier.Appearance, ModelMesh.Colors, "X")]
        public SkiaSharp.SKColor XGumballColor { get; set; }

        /// <summary>
        /// Gumball axes colors
        /// </summary>
        [LabeledItem("GumballColor", null, SettingTier.Appearance, ModelMesh.Colors, "Y")]
        public SkiaSharp.SKColor YGumballColor { get; set; }

        /// <summary>
        /// Gumball axes colors
        /// </summary>
        [LabeledItem("GumballColor", null, SettingTier.Appearance, ModelMesh.Colors, "Z")]
        public SkiaSharp.SKColor ZGumballColor { get; set; }

        /// <summary>
        /// Gumball center plane color
        /// </summary>
        [LabeledItem("GumballColor", null, SettingTier.Appearance, ModelMesh.Colors, "Plane")]
        public SkiaSharp.SKColor PlaneGumballColor { get; set; }

        /// <summary>
        /// Default part color
        /// </summary>
        [LabeledItem("DefaultPartColor", null, SettingTier.Appearance, ModelMesh.PartColor, "")]
        public SkiaSharp.SKColor ObjectDefaultColor { get; set; }

        /// <summary>
        /// Selection color
        /// </summary>
        [LabeledItem("SelectionColor", null, SettingTier.Appearance, ModelMesh.Colors, "")]
        public SkiaSharp.SKColor SelectionColor { get; set; }

        /// <summary>
        /// Support joint color
        /// </summary>
        [LabeledItem("SupportJointColor", null, SettingTier.Appearance, ModelMesh.Colors, "")]
        public SkiaSharp.SKColor NodeColor { get; set; }

        /// <summary>
        /// Support body color
        /// </summary>
        [LabeledItem("SupportBodyColor", null, SettingTier.Appearance, ModelMesh.Colors, "")]
        public SkiaSharp.SKColor NodeLineColor { get; set; }

        /// <summary>
        /// Cross section color
        /// </summary>
        [LabeledItem("CrossSectionColor", null, SettingTier.Appearance, ModelMesh.Colors, "")]
        public SkiaSharp.SKColor CrossSectionColor { get; set; }

        /// <summary>
        /// Cross section generated supports color
        /// </summary>
        [LabeledItem("CrossSectionColorSupports", null, SettingTier.Appearance, ModelMesh.Colors, "")]
        public SkiaSharp.SKColor CrossSectionColorSupports { get; set; } = SkiaSharp.SKColors.Yellow;

        /// <summary>
        /// Linked copy drawing color
        /// </summary>
        [LabeledItem("LinkedCopyColor", "LinkedCopyColorDesc", SettingTier.Appearance, ModelMesh.PartColor, "")]
        public SkiaSharp.SKColor LinkedCopyColor { get; set; }

        /// <summary>
        /// The background color of the buildplatform area
        /// </summary>
        public SkiaSharp.SKColor BuildPlatformColor { get; set; }

        /// <summary>
        /// Crease line color
        /// </summary>
        [LabeledItem("CreaseColor", null, SettingTier.Appearance, ModelMesh.Creases, "")]
        public SkiaSharp.SKColor CreaseColor { get; set; }

        #endregion

        #region color attributes

        // For each color there is also a corresponding integer 
        // whose name is the concatenation of the color name and _int
        // example: testcolor & testcolor_int

        public int BackgroundColor_int { get; set; }
        /// <summary>
        /// Each int here must match its color property name plus the suffix exactly, because
        /// SaveColorsAsArgb and LoadColorsFromArgb pair them only by name through reflection.
        /// </summary>
        public int GridColor_int { get; set; }
        public int BuildTableColor_int { get; set; }
        public int XAxisColor_int { get; set; }
        public int YAxisColor_int { get; set; }
        public int ZAxisColor_int { get; set; }
        public int XGumballColor_int { get; set; }
        public int YGumballColor_int { get; set; }
        public int ZGumballColor_int { get; set; }
        public int PlaneGumballColor_int { get; set; }
        public int ObjectDefaultColor_int { get; set; }
        public int SelectionColor_int { get; set; }
        public int NodeColor_int { get; set; }
        public int NodeLineColor_int { get; set; }
        public int CrossSectionColor_int { get; set; }
        public int CrossSectionColorSupports_int { get; set; }
        public int ZMinimaColor_int { get; set; }
        /// <summary>
        /// These defaults are non-zero, so LoadColorsFromArgb takes the cup color from this value
        /// and not from the constructor's RenderDefaults color, unless a saved value replaces it.
        /// </summary>
        public int CupColor_int { get; set; } = -804533;
        /// <summary>
        /// The same applies here: because this is non-zero, the island color comes from this value
        /// on load rather than from the constructor default.
        /// </summary>
        public int IslandColor_int { get; set; } = -32640;
        public int BuildPlatformColor_int { get; set; }
        public int CreaseColor_int { get; set; }
        public int IntersectingSupportColor_int { get; set; }
        public int LinkedCopyColor_int { get; set; }

        #endregion

        #region build platform

        /// <summary>
        /// Grid size of the build platform
        /// </summary>
        [Command("Build platform", SettingsCategory.Appearance, "This determines how you would like the buildplatform to be drawn. \nA box area clearly indicates you maximum height. The axis system is drawn in the origin of the machine. The grid size helps you place your parts.", 0)]
        [MeshDimensions("TableGridSize", "TableGridSizeDesc", SettingTier.Appearance, ModelMesh.BuildPlatform, 2, 0d, 100d, 1d, "mm")]
        public float GridSizeMm { get; set; }

        /// <summary>
        /// The box area of the machine will be drawn when turned ON
        /// </summary>
        [BoolSetting("DrawBuildBoxArea", "DrawBuildPlatformDesc", SettingTier.Appearance, ModelMesh.BuildPlatform, false)]
        public bool DrawBuildBoxArea { get; set; }

        /// <summary>
        /// The machine's build platform will be drawed as line grid
        /// </summary>
        [BoolSetting("DrawGridOverBuildPlatform", null, SettingTier.Appearance, ModelMesh.BuildPlatform, false)]
        public bool DrawGrid { get; set; }

        /// <summary>
        /// The machine's XYZ axis will be drawed at the origin of the machine
        /// </summary>
        [BoolSetting("DrawXYZAxis", "DrawXYZAxisDesc", SettingTier.Appearance, ModelMesh.BuildPlatform, false)]
        public bool DrawAxis { get; set; }

        /// <summary>
        /// With this setting the creases (sharp edges) between 2 triangles are drawn, this will make 3D parts look more clear
        /// This works only when 1 part is visible due to performance
        /// </summary>
        [Command("Creases", SettingsCategory.Appearance, "Creases are the sharp 'edges' of your parts. They are drawn only when 1 part is visible for performance reason. \nYou can set the angle between 2 faces here that defines a crease. ", 0)]
        [BoolSetting("DrawCreasesWhenInFocus", null, SettingTier.Appearance, ModelMesh.Creases, false)]
        public bool DrawCreases { get; set; }

        /// <summary>
        /// Thickness of the line of the creases
        /// </summary>
        [MeshDimensions("CreaseLineThickness", null, SettingTier.Appearance, ModelMesh.Creases, 0, 1d, 5d, 1d, "-")]
        public float CreaseLineThickness { get; set; }

        /// <summary>
        /// Crease angle between triangles under which they will become creased
        /// </summary>
        [MeshDimensions("CreaseAngle", null, SettingTier.Appearance, ModelMesh.Creases, 2, 5d, 90d, 1d, "°")]
        public float CreaseAngle { get; set; }

        /// <summary>
        /// Viewport toolbar icon size
        /// </summary>
        [Command("Icon size", SettingsCategory.Appearance, "The icon size used to display links to all commands in the main window. ", 0)]
        public int IconSizeToolBar { get; set; } = 16;

        /// <summary>
        /// This starts at 16 like the toolbar size but has no settings attribute of its own.
        /// </summary>
        public int IconSizeToolBelt { get; set; } = 16;

        /// <summary>
        /// Paint objects gray outside build table area
        /// </summary>
        [BoolSetting("DrawObjectOutsideTableGray", "DrawCriticalSurfaceDesc", SettingTier.Appearance, ModelMesh.PlatformWarnings, false)]
        public bool DrawOutsideBuildTableWarning { get; set; }

        #endregion

        #region print checks

        /// <summary>
        /// Draw the critical angle defined in the print profile in the 3d view
        /// </summary>
        [Command("Overhang check", SettingsCategory.PrintChecks, "The critical overhang that is allowed by your machine and print process defines how flat you can print without\nusing any support. The overhang angle is set in the automatic support generation; auto orientation or in general in the support profile. \nYou can choose to draw the critical surface or not. The minima in Z direction indicate the vertices where islands might start. Aternatively you could use \nthe island warnings to indicate the entire island.", 0)]
        [BoolSetting("DrawCriticalSurface", "DrawCriticalSurfaceDesc", SettingTier.Appearance, ModelMesh.Overhang, false)]
        public bool DrawCriticalArea { get; set; }

        /// <summary>
        /// This has no constructor default, so it starts false.
        /// </summary>
        [BoolSetting("ZMinima", "ShowZMinimaDesc", SettingTier.Appearance, ModelMesh.Overhang, false)]
        public bool ShowZMinima { get; set; }

        /// <summary>
        /// This color has a ZMinimaColor_int partner and is saved through it.
        /// </summary>
        [LabeledItem("ZMinimaColor", null, SettingTier.Appearance, ModelMesh.Overhang, "")]
        public SkiaSharp.SKColor ZMinimaColor { get; set; }

        /// <summary>
        /// Live check if islands should exist
        /// </summary>
        [Command("Island check", SettingsCategory.PrintChecks, "Islands are typically unsupported area's of your part where the print will fail. \nIf you turn on live island detection it will show with fine lines where the islands arise. You might need to place extra supports there. \nOptionally you can set a minimum island size (ignoring small islands when for example printing small letters), accuracy of the calculation and if you would\nlike to show the island as 1 bold line or in total. ", 0)]
        [BoolSetting("ShowIslands", "ShowIslandsDesc", SettingTier.Appearance, ModelMesh.Islands, false)]
        public bool ShowIslands { get; set; } = true;

        /// <summary>
        /// This has no constructor default, so it starts false.
        /// </summary>
        [BoolSetting("ShowIslandsOnlyFirstLayer", "", SettingTier.Appearance, ModelMesh.Islands, false, Indented = true)]
        public bool ShowIslandsOnlyFirstLayer { get; set; }

        /// <summary>
        /// This color's partner has a non-zero initial value, which decides the loaded color when
        /// nothing else is saved.
        /// </summary>
        [LabeledItem("IslandColor", null, SettingTier.Appearance, ModelMesh.Islands, "")]
        public SkiaSharp.SKColor IslandColor { get; set; }

        /// <summary>
        /// The allowed range runs from 0 (Low) to 4 (High) in steps of 1. The default of 2 is the
        /// middle.
        /// </summary>
        [RangeSetting("Accuracy", "Accuracy", SettingTier.Appearance, ModelMesh.Islands, 0, 4, 1, "Low", "High")]
        public int IslandCalculationAccuracy { get; set; } = 2;

        /// <summary>
        /// Minimum island size
        /// </summary>
        [MeshDimensions("IslandMinimumSize", "IslandMinimumSizeDesc", SettingTier.Appearance, ModelMesh.Islands, 2, 0d, 1e+06, 10d, "mm2")]
        public float IslandMinimumSize { get; set; } = 1;

        /// <summary>
        /// Show cups
        /// </summary>
        [Command("Island check", SettingsCategory.PrintChecks, "Cups create sections of extreme suction from the part to the build platform. This can cause print failure. \nIt can be prevented by connecting the inside of the cup to the outside of the model by adding drainage holes. If this is not possible it's best to rotate the part depending on \nthe cup size. You can set a minimum cup size (ignoring small cups) with the size variables. \n", 0)]
        [BoolSetting("DisplayCups", "DisplayCupsDesc", SettingTier.Appearance, ModelMesh.Cups, false)]
        public bool ShowCups { get; set; }

        /// <summary>
        /// This color's partner has a non-zero initial value, which decides the loaded color when
        /// nothing else is saved.
        /// </summary>
        [LabeledItem("CupColor", null, SettingTier.Appearance, ModelMesh.Cups, "")]
        public SkiaSharp.SKColor CupColor { get; set; }

        /// <summary>
        /// Minimum cup size
        /// </summary>
        [MeshDimensions("CupMinimumSize", "CupMinimumSizeDesc", SettingTier.Appearance, ModelMesh.Cups, 2, 0d, 1e+06, 10d, "mm2")]
        public float CupMinimumSize { get; set; } = 100;

        /// <summary>
        /// enable/disable the calculation of intersections
        /// </summary>
        [BoolSetting("ShowIntersectionsPartSupport", "ShowIntersectionsPartSupportDesc", SettingTier.Appearance, ModelMesh.Intersections, false)]
        [Command("Intersection check part - support", SettingsCategory.PrintChecks, "Supports can intersect with the part. The automatic supporting algoritm rearranges the supports\nin the best way possible to avoid intersections with the part. If this is not possible an intersection might happen which is still better than an unsupported part. \nThe show intersections toggle will calculate live and color the support parts red if they happen to be intersecting with the model. \n", 0)]
        public bool CalculateIntersectionsSupports { get; set; } = true;

        /// <summary>
        /// Drawing color for intersecting supports
        /// </summary>
        [LabeledItem("ShowIntersectionsPartSupportColor", null, SettingTier.Appearance, ModelMesh.Intersections, "")]
        public SkiaSharp.SKColor IntersectingSupportColor { get; set; }

        /// <summary>
        /// calculate the exact intersection between supports and parts
        /// </summary>
        [BoolSetting("CalculateExactPartSupportCollision", "CalculateExactPartSupportCollision", SettingTier.Appearance, ModelMesh.Intersections, false)]
        public bool CalculateExactPartSupportCollision { get; set; }

        /// <summary>
        /// This factor expands the tip of the support to prevent the support tips from intersection with parts that supports actually intend to support
        /// </summary>
        [MeshDimensions("PartSupportCollisionTipMarginFactor", "PartSupportCollisionTipMarginFactorDesc", SettingTier.Appearance, ModelMesh.Intersections, 2, 0.01, 30d, 0.1, "-", Indented = true)]
        public float ExactPartSupportCollisionTipMarginFactor { get; set; } = 4;

        /// <summary>
        /// This starts true through its initializer. The constructor does not touch it.
        /// </summary>
        [BoolSetting("WarningPartBelowBuidPlatform", null, SettingTier.Appearance, ModelMesh.Intersections, false)]
        public bool WarningPartBelowBuidPlatform { get; set; } = true;

        [BoolSetting("WarningPartOutsideXYPlatform", null, SettingTier.Appearance, ModelMesh.Intersections, false)]
        public bool WarningPartOutsideXYPlatform { get; set; } = true;

        #endregion

        #region supporting

        /// <summary>
        /// This starts true through its initializer.
        /// </summary>
        [BoolSetting("SaveAutomaticSupportSettingsOnRun", "SaveAutomaticSupportSettingsOnRunDesc", SettingTier.Supporting, ModelMesh.Supporting, false)]
        public bool SupportingSaveSettingsOnRun { get; set; } = true;

        [BoolSetting("SelectAllPartsByDefault", "SelectAllPartsByDefaultDesc", SettingTier.Supporting, ModelMesh.Supporting, false)]
        public bool SupportingSelectAllByDefault { get; set; } = true;

        #endregion

        #region cpu slicing settings

        /// <summary>
        /// This has no settings attribute. The constructor sets it to false, and only brand
        /// defaults turn it on.
        /// </summary>
        public bool UseWindowsMediaImaging { get; set; }

        /// <summary>
        /// CPU Slicing should we slice multithreaded or single threaded
        /// </summary>
        [Command("CPU Slicing", SettingsCategory.Slicing, "When slicing is done on the CPU you have the option to use multiple cores. \nThis will speed up the slicing process.", 0)]
        [BoolSetting("UseMultithreadedSlicing", "UseMultithreadedSlicingDesc", SettingTier.Slicing, ModelMesh.CPUSlicing, false)]
        public bool CPUSlicingMultiThreaded { get; set; } = true;

        /// <summary>
        /// CPU Slicing should we leave 2 logical cores for the operating system or should we use all available cores
        /// </summary>
        [BoolSetting("UseMaximumNumberOfCores", "UseMaximumNumberOfCoresDesc", SettingTier.Slicing, ModelMesh.CPUSlicing, false)]
        [Command("CPU Slicing", SettingsCategory.Slicing, "By default the CPU slice engine leaves 2 logical cores for the operating system. \nYou can override this and allow it to use all available logical CPU cores. This increases speed but might cause the operating system to freeze during slicing.", 0)]
        public bool UseMaximumNumberOfCores { get; set; } = true;

        /// <summary>
        /// CPU Slicing should we slice directly writing to disk
        /// </summary>
        [BoolSetting("WriteSliceDataDirectlyToDisk", "WriteSliceDataDirectlyToDiskDesc", SettingTier.Slicing, ModelMesh.CPUSlicing, false)]
        [Command("CPU Slicing", SettingsCategory.Slicing, "By default the CPU slice engine slices on multiple cores and keeps run length encoded layers\nin memory. When slicing is completed it writes the entire slice job to disk. Overall this is fastest. \nIf you have very big slices in terms of memory (i.e. large pixel sizes > 10000x5000 pixels) you might want to opt to force direct writing the slice output to disk during slicing. \nThis will reduce memory usage during slicing.", 0)]
        public bool ForceDirectWriteToDisk { get; set; }

        /// <summary>
        /// Slicer Memory while slicing only for CPU Slicer
        /// </summary>
        [EnumSetting("SliceMemoryCleanUp", "SliceMemoryCleanUpDesc", SettingTier.Slicing, ModelMesh.CPUSlicing, typeof(MiteZa.fsettings.SliceMemoryCleanUp))]
        [Command("Slice clipping", SettingsCategory.Slicing, "With this setting you determine how parts are handled that are fully or partially outside the build table. The clipping can be usefull if you need vector output files (SLC/SVG) that need to be pre clipped. ", 0)]
        public MiteZa.fsettings.SliceMemoryCleanUp SliceMemoryCleanUp { get; set; } = MiteZa.fsettings.SliceMemoryCleanUp.Default;

        /// <summary>
        /// Default Slice folder
        /// </summary>
        [CaptionedPanel("DefaultSliceFolder", null, SettingTier.Slicing, ModelMesh.SliceSetup, "", false)]
        [Command("Default slice folder", SettingsCategory.Slicing, "Default slicing folder where to place your sliced files.", 0)]
        public string DefaultSliceFolder { get; set; }

        #endregion
        #region slice clipping

        [Command("Slice clipping", SettingsCategory.Slicing, "With this setting you determine how parts are handled that are fully or partially outside the build table. The clipping can be usefull if you need vector output files (SLC/SVG) that need to be pre clipped. ", 0)]
        [EnumSetting("SliceClipping", "SliceClippingDesc", SettingTier.Slicing, ModelMesh.SliceClipping, typeof(MiteZa.fsettings.SliceClippingOption))]
        public MiteZa.fsettings.SliceClippingOption SliceClipping { get; set; } = MiteZa.fsettings.SliceClippingOption.IgnorePartsFullyOutside;

        /// <summary>
        /// The offset may be negative. The attribute allows -100 to 100 mm.
        /// </summary>
        [MeshDimensions("SliceClippingExtraInwardOffset", null, SettingTier.Slicing, ModelMesh.SliceClipping, 2, -100d, 100d, 1d, "mm")]
        public float SliceClippingExtraOffset { get; set; }

        #endregion

        #region graphics settings

        /// <summary>
        /// Detail with which supports are generated
        /// </summary>
        [RangeSetting("MeshDetail", "MeshDetailDesc", SettingTier.Graphics, ModelMesh.Graphics, 0, 3, 1, "Low", "High")]
        public int MeshDetail { get; set; }

        /// <summary>
        /// Anti Aliasing level used in the 3D View
        /// </summary>
        [Command("Graphics settings", SettingsCategory.Graphics, "The graphics settings are available if you would like to optimize\nperformance further. Mesh detail determines with how much detail supports are generated. Anti aliasing gives you smooth edges in your \n3d view at the cost of more memory usages on the GPU. For points we have a special shader to smooth them which can be turned of for compatibility older GPU's.", 0)]
        [EnumSetting("AntiAliasing3DView", "AntiAliasing3DViewDesc", SettingTier.Graphics, ModelMesh.Graphics, typeof(MiteZa.fsettings.AntiAliasing))]
        public MiteZa.fsettings.AntiAliasing AntiAliasingInterface { get; set; } = MiteZa.fsettings.AntiAliasing.four;

        /// <summary>
        /// The constructor sets this to true, and some brand defaults switch it off.
        /// </summary>
        [BoolSetting("PointShaderOn", null, SettingTier.Graphics, ModelMesh.Graphics, false)]
        public bool PointShaderOn { get; set; }

        /// <summary>
        /// This starts true through its initializer.
        /// </summary>
        [Command("Selection buffer", SettingsCategory.Graphics, "The selection buffer is used to select parts or supports. It's a buffer maintained by OpenFApp.GL. Turned ON \nfancy effects like hover are possible at a slight performance cost. Turned OFF navigation in 3d is more optimized in 3d but selection of parts has to wait for the buffer to update and a slight delay might be noticed.", 0)]
        [BoolSetting("SelectionBufferDirectUpdated", "SelectionBufferDirectUpdatedDesc", SettingTier.Graphics, ModelMesh.Graphics, false)]
        public bool SelectionBufferDirectUpdated { get; set; } = true;

        #endregion

        #region machines

        /// <summary>
        /// The constructor sets this to an empty list.
        /// </summary>
        [Command("Machines", SettingsCategory.Machines, "The machines page gives you an overview of your current loaded machines. \nIf you have 'check for updates' enabled the software will automatically check if there are updates for machines. If you haven't you can manually check for updates with the 'Check for updates' button. The software will try to connect to our machine portal and compare your machines to the latest versions. When there are updates found it will highlight your machines with an 'update' label. \nYou can choose to update your machine by selecting them and then pressing the 'update selected' button. This will overwrite current settings. Alternatively if you would like to keep your machine's settings you can add the updated machine as a new machine.\n<br><br>\nFurther more this panel allows you to add a new machine, copy machines, import/export (.xml), make a machine default or edit the machine. To edit a machine double click or, press the machine in the treeview on the left or click the edit button.\n", 0)]
        public List<MiteZa.fsettings.Machine> Machines2 { get; set; }

        #endregion

        #region misc

        public SkiaSharp.SKColor testcolor { get; set; }
        /// <summary>
        /// This has a partner, so testcolor is saved and restored like the other colors.
        /// </summary>
        public int testcolor_int { get; set; }

        public string Name { get; set; }

        public bool UseShader { get; set; }

        public bool TileSlicing { get; set; }

        public bool TileShowBorder { get; set; }

        public bool LogOpenGLErrors { get; set; }

        public bool FinishSupportingShowMeshJoinWarning { get; set; }

        public bool FinishInfillShowTip { get; set; }

        /// <summary>
        /// Only show the language selection screen once at startup
        /// </summary>
        public bool ShownLanguageSelectionFirstTime { get; set; }

        public bool AcceptedEULA { get; set; }

        public int NumberMeasurePointsX { get; set; }

        public int NumberMeasurePointsY { get; set; }

        public string SpacialValues { get; set; }

        public string SpacialMeasurements { get; set; }

        public bool ExactIntersectionCalculation { get; set; }

        public bool DrawCrossSection { get; set; }

        public bool DrawGroundshapes { get; set; }

        public bool DrawInkjetSwaths { get; set; }

        public bool DrawSizes { get; set; }

        public bool RotateAroundCenterBuildTable { get; set; }

        public bool RotateAroundLastSelectedObject { get; set; }

        public bool DrawAxisInCenter { get; set; }

        /// <summary>
        /// Will draw the 3D support points
        /// </summary>
        public bool DrawSupportPoints { get; set; }

        /// <summary>
        /// Draw the normals of the support points
        /// </summary>
        public bool DrawSupportNormals { get; set; }

        public bool DisplayObjectNames { get; set; }

        /// <summary>
        /// Enable live support help when supporting and editing supports
        /// </summary>
        public bool LiveSupportHelp { get; set; }

        /// <summary>
        /// Force entering support mode with perspective view
        /// </summary>
        [Obsolete]
        public bool PerspectiveViewEnteringSupportMode { get; set; }

        /// <summary>
        /// Move to a height when entering support mode
        /// </summary>
        [Obsolete]
        public bool MoveToHeightEnteringSupportMode { get; set; }

        /// <summary>
        /// Height to move to when entering support mode
        /// </summary>
        [Obsolete]
        public float MoveToHeightEnteringSupportModeHeight { get; set; }

        #endregion

        #region methods

        // copies each SkiaSharp color property into the int property
        // which has the same name with _int suffix
        public void SaveColorsAsArgb()
        {
            System.Reflection.PropertyInfo[] skiaSharpColorProps = this.GetType().GetProperties();

            foreach (var skiaSharpColorProp in skiaSharpColorProps)
            {
                if (skiaSharpColorProp.PropertyType == typeof(SkiaSharp.SKColor))
                {
                    // SKColor is a struct, so the boxed value from GetValue can be unboxed
                    // directly and is never null.
                    SkiaSharp.SKColor value = (SkiaSharp.SKColor)skiaSharpColorProp.GetValue(this, null)!;

                    // The partner is found by name alone: the color property name plus the suffix
                    // from the string table. A color with no such int property is skipped
                    // silently, so renaming a color without renaming its partner stops it from
                    // being saved.
                    var property = skiaSharpColorProps.Where(p => p.Name == skiaSharpColorProp.Name + StringTable.GetString(-1394826559)).FirstOrDefault();

                    if (property != null)
                    {
                        // Each color is written into its partner only when this method runs. Call
                        // it before serializing, or the int fields keep their old values.
                        property.SetValue(this, DrawingHelpers.ToArgb(value), null);
                    }
                }
            }
        }

        // converts the _int properties back to the SkiaSharp colors,
        // a zero value takes the default color
        public void LoadColorsFromArgb()
        {
            System.Reflection.PropertyInfo[] skiaSharpColorProps = this.GetType().GetProperties();

            foreach (PropertyInfo skiaSharpColorProp in skiaSharpColorProps)
            {
                if (skiaSharpColorProp.PropertyType == typeof(SkiaSharp.SKColor))
                {
                    System.Reflection.PropertyInfo foundPropertyWithIntColor =
                        skiaSharpColorProps.Where(p => p.Name == skiaSharpColorProp.Name + StringTable.GetString(-1394826559)).FirstOrDefault()!;

                    // Only colors that have an int partner take part. The others keep their
                    // constructor value.
                    if (foundPropertyWithIntColor != (System.Reflection.PropertyInfo)null)
                    {
                        int value = (int)foundPropertyWithIntColor.GetValue(this, null)!;

                        // Zero is read as "no saved value". A stored color whose int form is zero
                        // is never restored and falls back to the default instead.
                        if (value != 0)
                        {
                            skiaSharpColorProp.SetValue(this, DrawingHelpers.ColorFromArgb(value), null);
                        }
                        else
                        {
                            try
                            {
                                var type = typeof(RenderDefaults);
                                // This looks for a property with exactly the same name on
                                // RenderDefaults. If there is none, the color keeps whatever the
                                // constructor or a previous load set.
                                PropertyInfo? prop = type.GetProperty(skiaSharpColorProp.Name);
                                if (prop != null)
                                {
                                    // Any failure in the fallback is swallowed below, so a bad
                                    // default leaves the current color unchanged instead of
                                    // aborting the load.
                                    SkiaSharp.SKColor col = (SkiaSharp.SKColor)prop.GetValue(type);
                                    skiaSharpColorProp.SetValue(this, col, null);
                                }
                            }
                            catch (Exception)
                            {
                                // ignored
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region sprue settings

        public MiteZa.objects.FSprueSingleSettings SprueSingleSettings { get; set; }
        public MiteZa.objects.FSprueMultiSettings SprueMultiSettings { get; set; }
        public MiteZa.objects.FSprueMulti2Settings SprueMulti2Settings { get; set; }
        public MiteZa.objects.FSprueBarSettings SprueBarSettings { get; set; }
        public MiteZa.objects.FSprueReservoirInternalSettings SprueReservoirInternalSettings { get; set; }
        public MiteZa.objects.FSprueStarInternalSettings SprueStarInternalSettings { get; set; }
        public MiteZa.objects.FSprueLongSettings SprueLongSettings { get; set; }
        public MiteZa.objects.FSprueRingSettings SprueRingSettings { get; set; }

        #endregion

        #region import

        /// <summary>
        /// This is obsolete, yet the constructor and brand defaults still set it.
        /// </summary>
        [Obsolete]
        public bool CenterImportedObject { get; set; }

        /// <summary>
        /// How should objects be placed when importing in the empty world
        /// </summary>
        [EnumSetting("ImportPartPlacement", null, SettingTier.ImportOptions, ModelMesh.ImportOptions, typeof(ImportPartPlacement))]
        public ImportPartPlacement ImportPlacement { get; set; }

        /// <summary>
        /// The constructor sets this to false.
        /// </summary>
        [BoolSetting("AutoScaleAtStartUp", null, SettingTier.ImportOptions, ModelMesh.ImportOptions, false)]
        public bool AutoScaleOnImport { get; set; }

        /// <summary>
        /// Should objects recalculate their triangle normals or not on import
        /// </summary>
        [BoolSetting("ImportMeshReCalculateNormals", null, SettingTier.ImportOptions, ModelMesh.ImportOptions, false)]
        public bool ImportMeshReCalculateNormals { get; set; }

        /// <summary>
        /// Selecting an object after importing it in the program
        /// </summary>
        [BoolSetting("SelectPartAfterImport", null, SettingTier.ImportOptions, ModelMesh.ImportOptions, false)]
        public bool SelectImportedObject { get; set; }

        /// <summary>
        /// Warn for large files on import
        /// </summary>
        [BoolSetting("LargeFileImportWarning", null, SettingTier.ImportOptions, ModelMesh.ImportOptions, false)]
        public bool WarnForLargeFile { get; set; } = true;

        /// <summary>
        /// Last used machine
        /// </summary>
        public Nullable<Guid> LastUsedMachine { get; set; }

        /// <summary>
        /// Last used printing profile
        /// </summary>
        public Nullable<Guid> LastUsedMachinePrintProfile { get; set; }

        #endregion

        #region io

        /// <summary>
        /// Last open dialog filter index.
        /// </summary>
        public int OpenDialogFilterIndex { get; set; }

        /// <summary>
        /// The import and export option objects are created inline, so they are never null on a new
        /// instance.
        /// </summary>
        public MiteZa.fui.io2.FImportSupportSettings ImportSupportSettings { get; set; } = new MiteZa.fui.io2.FImportSupportSettings();

        public MiteZa.fui.io2.FImportPlySettings ImportPlySettings { get; set; } = new MiteZa.fui.io2.FImportPlySettings();

        public MiteZa.fui.io2.FImportSlcSettings ImportSlcSettings { get; set; } = new MiteZa.fui.io2.FImportSlcSettings();

        public MiteZa.fui.io2.FImportSvgSettings ImportSvgSettings { get; set; } = new MiteZa.fui.io2.FImportSvgSettings();

        public MiteZa.fui.io2.FExportStlSettings ExportStlSettings { get; set; } = new MiteZa.fui.io2.FExportStlSettings();

        public MiteZa.fui.io2.FExportPlySettings ExportPlySettings { get; set; } = new MiteZa.fui.io2.FExportPlySettings();

        public MiteZa.fui.io2.FExportSlcSettings ExportSlcSettings { get; set; } = new MiteZa.fui.io2.FExportSlcSettings();

        public MiteZa.fui.io2.FExportSvgSettings ExportSvgSettings { get; set; } = new MiteZa.fui.io2.FExportSvgSettings();

        /// <summary>
        /// Last save dialog filter index
        /// </summary>
        public int SaveDialogFilterIndex { get; set; }

        #endregion

        #region Custom Box UI

        /// <summary>
        /// Only UICopy, UIAddFloor, UIMirror, UITransformations, UIScale and UINesting start as
        /// empty strings. The others start as null until assigned.
        /// </summary>
        public string UICopy { get; set; }
        public string UIArrayCopySupport { get; set; }
        public string UIAddFloor { get; set; }
        public string UIHollow { get; set; }
        public string UIInfill { get; set; }
        public string UIMirror { get; set; }
        public string UIMirrorSupport { get; set; }
        public string UITransformations { get; set; }
        public string UINesting { get; set; }
        public string UIOrient { get; set; }
        public string UIPlaneCut { get; set; }
        public string UIPlatformClosure { get; set; }
        public string UIReduce { get; set; }
        public string UIScale { get; set; }
        public string UIShrinkWrap { get; set; }
        public string UISupportShellCopy { get; set; }

        /// <summary>
        /// This is not set in the constructor and starts as null.
        /// </summary>
        public string UIPerspectiveZoom { get; set; }

        #endregion

        #region white label

        /// <summary>
        /// White label prop
        /// </summary>
        public string lpClassName { get; set; }

        /// <summary>
        /// White label prop
        /// </summary>
        public string lpWindowName { get; set; }

        /// <summary>
        /// This overwrites only the fields listed in the matching branch. Whatever is in the object
        /// at call time is replaced, so calling it after loading user settings discards those user
        /// values for the listed fields. Any brand not listed leaves everything unchanged.
        /// </summary>
        public void ApplyWhiteLabelDefaults()
        {
            if (RenderDefaults.GetBrand() == WhiteLabel.Bratelor)
            {
                UseWindowsMediaImaging = true;
                DrawGrid = false;
                UseMaterialColors = true;
            }
            else if (RenderDefaults.GetBrand() == WhiteLabel.MicroForm)
            {
                UseWindowsMediaImaging = true;
                DrawAxis = false;
                GridSnap = true;
                // 0.5 mm lies inside the 0.1 to 1000 range given on GridSnapDistance.
                GridSnapDistance = 0.5f;
                // 5 degrees lies inside the 0.1 to 360 range given on GridSnapAngle.
                GridSnapAngle = 5;
                RandomColors = false;
            }
            else if (RenderDefaults.GetBrand() == WhiteLabel.Rensalix)
            {
                // The support-mode entry settings are obsolete but still carry brand-specific
                // values.
                PerspectiveViewEnteringSupportMode = false;
                MoveToHeightEnteringSupportMode = true;
                // Both names come from the same string table entry.
                lpClassName = StringTable.GetString(-1394826465);
                lpWindowName = StringTable.GetString(-1394826465);
                LiveSupportHelp = true;
            }
            else if (RenderDefaults.GetBrand() == WhiteLabel.Ixvetix)
            {
                PerspectiveViewEnteringSupportMode = false;
                MoveToHeightEnteringSupportMode = true;
                LiveSupportHelp = true;
            }
            else if (RenderDefaults.GetBrand() == WhiteLabel.FENVATO)
            {
                RandomColors = true;
                // CenterImportedObject is marked obsolete but is still set here.
                CenterImportedObject = true;
                SelectImportedObject = true;
                ChooseMachineOnStartup = true;
            }
            else if (RenderDefaults.GetBrand() == WhiteLabel.CalveDor)
            {
                GumballDisplayValues = true;
                ShownLanguageSelectionFirstTime = true;
                ImportPlacement = ImportPartPlacement.AutoArrange;
                SelectImportedObject = true;
                ChooseMachineOnStartup = true;
                PointShaderOn = false;
            }
            else if (RenderDefaults.GetBrand() == WhiteLabel.AlbeRio || RenderDefaults.GetBrand() == WhiteLabel.CylaTec)
            {
                GumballDisplayValues = true;
                ShownLanguageSelectionFirstTime = true;
                ImportPlacement = ImportPartPlacement.AutoArrange;
                SelectImportedObject = true;
                ChooseMachineOnStartup = true;
                PointShaderOn = false;
            }
        }

        #endregion

        /// <summary>
        /// Return new CultureInfo object
        /// </summary>
        public System.Globalization.CultureInfo GetCultureInfo() =>
            new System.Globalization.CultureInfo(fculture.ToString().Replace('_', '-'));

        /// <summary>
        /// Culture
        /// </summary>
        public void SetCultureFromName(string value)
        {
            // This reverses GetCultureInfo, so "en-GB" becomes en_GB. Enum.Parse is case-sensitive
            // here and throws ArgumentException for a name that is not an FCulture member.
            var ca = value.Replace('-', '_');
            fculture = (MiteZa.fsettings.FCulture)Enum.Parse(typeof(MiteZa.fsettings.FCulture), ca);
        }

        public System.Globalization.CultureInfo GetCulture() => GetCultureInfo();
        public System.Globalization.CultureInfo GetUICulture() => GetCultureInfo();
        public void SetLanguage(string value) => SetCultureFromName(value);
        public int GetSampleCount() => GetAntiAliasingSamples();

        /// <summary>
        /// This maps the enum to a sample count: two gives 2, four gives 4 and eight gives 8.
        /// </summary>
        public int GetAntiAliasingSamples()
        {
            // The default four gives 4 samples.
            if (AntiAliasingInterface == MiteZa.fsettings.AntiAliasing.four) return 4;
            if (AntiAliasingInterface == MiteZa.fsettings.AntiAliasing.eight) return 8;
            if (AntiAliasingInterface == MiteZa.fsettings.AntiAliasing.two) return 2;
            // Any other value yields 0 samples.
            return 0;
        }
    }
}
