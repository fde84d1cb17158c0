using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Xml.Serialization;
using MiteZa.code;
using MiteZa.fsettings;
using MiteZa.fui.Configuration.Panels;
using Xunit;

public class SettingsTests
{
	// Machines page, export and import: Machine.Export writes the .xml, and the import reads it as
	// MachineListPresenter.OnImport does, then gives the machine and its profiles a new id.
	[Fact]
	public void ExportedMachineIsImportedWithItsProfilesUnderANewId()
	{
		Machine machine = new Machine(MachineType.DLP, "Test printer");
		machine.CreateDefaultVariations();
		machine.printprofiles[0].PName = "Fine";
		machine.printprofiles[0].LayerThickness = 0.025f;
		machine.supportprofiles[0].SupportTreeSetting.DiameterObject = 0.7f;
		string file = Path.GetTempFileName();
		machine.Export(file);
		Machine imported;
		using (FileStream stream = new FileStream(file, FileMode.Open))
		{
			imported = (Machine)new XmlSerializer(typeof(Machine)).Deserialize(stream);
		}
		File.Delete(file);
		Assert.Equal(machine.Id, imported.Id);
		imported.ResetId();
		Assert.NotEqual(machine.Id, imported.Id);
		Assert.Equal(0.025f, imported.printprofiles.Single(p => p.PName == "Fine").LayerThickness);
		Assert.Equal(imported.Id, imported.printprofiles[0].PMachineId);
		Assert.Equal(0.7f, imported.supportprofiles[0].SupportTreeSetting.DiameterObject);
	}

	// A support profile's copy must not share its settings blocks with the original.
	[Fact]
	public void CopiedSupportProfileHasItsOwnSettings()
	{
		SupportProfile profile = new SupportProfile(Guid.NewGuid());
		SupportProfile copy = profile.CloneWithName(Guid.NewGuid(), " (2)");
		copy.SupportSingleSetting.DiameterTop = 2.5f;
		Assert.NotEqual(2.5f, profile.SupportSingleSetting.DiameterTop);
		Assert.Equal(profile.SName + " (2)", copy.SName);
	}

	// Options dialog, general page: an edit stays on the page until the dialog saves it
	// (ExposureJob.IsSelected writes each setting's DefaultValueFactory), and a changed setting
	// that needs a restart is reported.
	[Fact]
	public void OptionsPageEditReachesTheSettingsOnlyWhenSaved()
	{
		FSettings settings = (FSettings)FormatterServices.GetUninitializedObject(typeof(FSettings));
		List<ModelMesh> groups = new List<ModelMesh> { ModelMesh.InterfaceLanguage };
		ListItemBase language = ListItemBase.GetAttributesFor(SettingTier.General, groups).Single();
		// The page's control for the setting (the page's labels stop at a hidden string).
		ComboBox combo = (ComboBox)typeof(OptionsPanel).GetMethod("CreateEditor", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, new object[] { language, settings });
		combo.SelectedItem = FCulture.en_GB;
		Assert.Equal(FCulture.de_DE, settings.fculture);
		Assert.True(language.HasChanged(settings));
		language.WriteValue(settings, language.DefaultValueFactory());
		Assert.Equal(FCulture.en_GB, settings.fculture);
		// The colours page (display) finds its settings, whose attributes name it Appearance.
		Assert.Equal(15, ListItemBase.GetAttributesFor(SettingTier.Display, new List<ModelMesh> { ModelMesh.Colors }).Count);
	}

	// Machines page, duplicate: the copy and its profiles get their own ids, and the copy's page
	// opens with the sections its kind has, a platform colour the view can show, SLA correction
	// values that follow their box and circular inkjet values that follow the type, and origin
	// corners that set the origin as a place on the plate (centre 0), as the output reads it.
	[Fact]
	public void CopiedMachinesPageOpensWithItsSections()
	{
		Machine machine = new Machine(MachineType.SLA, "Printer") { SectionSlaCoordinateCorrection = true };
		machine.CreateDefaultVariations();
		Machine copy = machine.Clone();
		Assert.NotEqual(machine.Id, copy.Id);
		Assert.NotEqual(machine.printprofiles[0].PId, copy.printprofiles[0].PId);
		Assert.Equal(copy.Id, copy.supportprofiles[0].SMachineId);
		ViewRecorder view = new ViewRecorder();
		PrintItem page = OpenPage(view, copy);
		Assert.Equal("Printer", view.Values["Name"]);
		Assert.Equal(new object[] { true, false, true, false }, new[] { "SectionSLACorrectionVisible", "SectionInkjetVisible", "SectionMaskVisible", "SectionDeadZoneVisible" }.Select(n => view.Values[n]));
		Assert.Equal(Color.FromArgb(192, 192, 192), ControlHelper.ParseHexColor((string)view.Values["PlatformStlColor"]));
		Assert.Equal(new object[] { false, false }, new[] { view.Values["SlaTextboxesEnabled"], view.Values["SectionCircularInkjetVisible"] });
		view.Values["SlaCoordinateCorrection"] = true;
		view.Values["InkjetMachineType"] = InkjetType.Circular;
		((EventHandler)view.Values["SlaCorrectionChanged"])(null, EventArgs.Empty);
		((EventHandler)view.Values["InkjetMachineTypeChanged"])(null, EventArgs.Empty);
		Assert.Equal(new object[] { true, true }, new[] { view.Values["SlaTextboxesEnabled"], view.Values["SectionCircularInkjetVisible"] });
		((EventHandler)view.Values["OriginBottomLeftClick"])(null, EventArgs.Empty);
		Assert.Equal(new object[] { -copy.SizeX / 2, -copy.SizeY / 2 }, new[] { view.Values["OriginX"], view.Values["OriginY"] });
		page.IsSelected();
		Assert.Equal(new Vector33(-copy.SizeX / 2, -copy.SizeY / 2, 0f), copy.GetAxisOrigin());
	}

	// Machines page, edit export file: the selected file's type, name, text and preview go into
	// the export settings dialog, and what the dialog holds when it closes with OK is kept.
	[Fact]
	public void EditedExportFileKeepsTheDialogsValues()
	{
		Machine machine = new Machine(MachineType.DLP, "Printer");
		MachineExportFile file = (MachineExportFile)FormatterServices.GetUninitializedObject(typeof(MachineExportFile));
		file.FFileName = "start.txt";
		file.FPreviewWidth = 640;
		machine.exportfiles.Add(file);
		ViewRecorder view = new ViewRecorder();
		ViewRecorder dialog = new ViewRecorder(typeof(IExportSettings));
		ViewRecorder host = new ViewRecorder(typeof(IAppServices));
		host.Values["GetReportService"] = dialog.GetTransparentProxy();
		IAppServices before = AppHost.Host;
		AppHost.Host = (IAppServices)host.GetTransparentProxy();
		try
		{
			OpenPage(view, machine);
			view.Values["SelectedMachineExportFiles"] = new List<MachineExportFile> { file };
			((EventHandler)view.Values["ButtonEditMachineExportFileClick"])(null, EventArgs.Empty);
			Assert.Equal(new object[] { "start.txt", 640 }, new[] { dialog.Values["SetPath"], dialog.Values["SetQuality"] });
			dialog.Values["GetExportFormat"] = MachineExportFileType.PreviewPng;
			dialog.Values["GetFileNamePattern"] = "{machineName}";
			dialog.Values["GetResolution"] = 480;
			((EventHandler)dialog.Values["AddAcceptHandler"])(null, EventArgs.Empty);
		}
		finally
		{
			AppHost.Host = before;
		}
		Assert.Equal(MachineExportFileType.PreviewPng, file.FTypeId);
		Assert.Equal(new object[] { "{machineName}", 480 }, new object[] { file.FFileContent, file.FPreviewHeight });
	}

	// Machines page, inkjet tab: each shown group gets its own place (AlignUIBasedOnSettings stacks
	// the tagged ones), and a type without the circular values leaves the type box usable. The
	// groups stand where the designer puts them; its names and texts are hidden strings.
	[Fact]
	public void InkjetTabShowsEachGroupAndKeepsTheTypeBoxUsable()
	{
		MachineExportSettingsPanel panel = new MachineExportSettingsPanel();
		TabControl tabs = new TabControl();
		tabs.TabPages.Add(new TabPage { Name = "InkjetTab" });
		Set(panel, "mainTabControl", tabs);
		Set(panel, "outputFormatLabel", new Label());
		foreach (var (name, top, height) in new[] { ("outputOffsetGroup", 65, 74), ("outputPreviewGroup", 264, 245), ("layerGroup", 145, 113), ("outputFormatGroup", 6, 53) })
		{
			GroupBox group = new GroupBox { Left = 6, Top = top, Height = height, Width = 685 };
			tabs.TabPages[0].Controls.Add(group);
			Set(panel, name, group);
		}
		ComboBox type = new ComboBox();
		((GroupBox)typeof(MachineExportSettingsPanel).GetField("outputFormatGroup", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(panel)).Controls.Add(type);
		panel.SectionInkjetVisible = true;
		panel.AlignUIBasedOnSettings();
		List<GroupBox> groups = tabs.TabPages[0].Controls.OfType<GroupBox>().ToList();
		Assert.DoesNotContain(groups, a => groups.Any(b => a != b && a.Bounds.IntersectsWith(b.Bounds)));
		panel.SectionCircularInkjetVisible = false;
		Assert.True(type.Enabled);
	}

	// Support profile dialog, edit a manual support (SupportProfilePresenter.InitManualSupportSettings,
	// the editor that the support tools' panel shows too): the object settings editor's designer
	// reads its own resource set, then the editor shows a row for each setting of the support and a
	// preview, and the dialog's accept writes the edited values back into the profile. The editor
	// localizes its texts with hidden strings, so it is built without that step of its constructor,
	// and the dialog around it records what it is given.
	[Fact]
	public void EditedManualSupportReachesTheProfile()
	{
		AttachedObjectEditor editor = (AttachedObjectEditor)FormatterServices.GetUninitializedObject(typeof(AttachedObjectEditor));
		typeof(BaseForm).GetConstructor(Type.EmptyTypes).Invoke(editor, null);
		typeof(AttachedObjectEditor).GetMethod("InitializeComponent", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(editor, null);
		SupportProfile profile = new SupportProfile();
		ViewRecorder dialog = new ViewRecorder(typeof(IMessageSink));
		AttachedObjectRenderer edit = new AttachedObjectRenderer((IMessageSink)dialog.GetTransparentProxy(), editor, profile, profile.SupportSingleSetting);
		Panel rows = (Panel)typeof(AttachedObjectEditor).GetField("MainPanel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(editor);
		Assert.Equal(12, rows.Controls.Count);
		Assert.NotNull(rows.BackgroundImage);
		rows.Controls.OfType<RangeSlider>().Single(r => r.Name == "DiameterTop").Value = 1.5m;
		((EventHandler)dialog.Values["AddAcceptHandler"])(null, EventArgs.Empty);
		edit.Release();
		Assert.Equal(1.5f, profile.SupportSingleSetting.DiameterTop);
	}

	private static void Set(object owner, string field, object value) => owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(owner, value);

	// The page's label and its view's controls stop at hidden strings: the page is built without
	// its constructor, over a view that records what the page sets.
	private static PrintItem OpenPage(ViewRecorder view, Machine machine)
	{
		PrintItem page = (PrintItem)FormatterServices.GetUninitializedObject(typeof(PrintItem));
		Set(page, "view", view.GetTransparentProxy());
		Set(page, "machine", machine);
		page.Initialize();
		return page;
	}

	// Toolbar editor: a category names no command to add, and a new shortcut goes to the selected
	// command, which the view's rows place after the unregistered ids they leave out.
	[Fact]
	public void ToolbarEditorGivesTheShortcutToTheSelectedCommand()
	{
		ToolbarSettingsPanel panel = new ToolbarSettingsPanel();
		TreeView tree = new TreeView();
		tree.Nodes.Add(new TreeNode("Edit") { Tag = "Category" });
		tree.SelectedNode = tree.Nodes[0];
		typeof(ToolbarSettingsPanel).GetField("treeView1", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(panel, tree);
		Assert.Null(panel.GetSelectedAvailableCommand());
		FToolbar toolbar = new FToolbar("Mine") { CommandsIds = new List<string> { "Unregistered", "Undo" }, FShortCuts = new List<string> { "", "" } };
		ViewRecorder view = new ViewRecorder(typeof(IToolbarView));
		view.Values["GetSelectedToolbarIndex"] = 0;
		view.Values["GetSelectedCommandIndex"] = 0;
		view.Values["GetSelectedCommandId"] = "Undo";
		ToolbarEditorPresenter editor = (ToolbarEditorPresenter)FormatterServices.GetUninitializedObject(typeof(ToolbarEditorPresenter));
		typeof(ToolbarEditorPresenter).GetField("view", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(editor, view.GetTransparentProxy());
		typeof(ToolbarEditorPresenter).GetField("toolbars", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(editor, new List<FToolbar> { toolbar });
		typeof(ToolbarEditorPresenter).GetMethod("ShortcutChanged", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(editor, new object[] { MiteZa.fservices.KeyService.FKey.Z | MiteZa.fservices.KeyService.FKey.Control, EventArgs.Empty });
		Assert.Equal(new[] { "", "Ctrl+Z" }, toolbar.FShortCuts);
	}

	// A page's view: each value set is kept and read back, each handler added is kept.
	private sealed class ViewRecorder : RealProxy
	{
		public readonly Dictionary<string, object> Values = new Dictionary<string, object>();

		public ViewRecorder(Type view = null) : base(view ?? typeof(IMachineView))
		{
		}

		public override IMessage Invoke(IMessage message)
		{
			IMethodCallMessage call = (IMethodCallMessage)message;
			string name = call.MethodName.Substring(call.MethodName.IndexOf('_') + 1);
			Type type = ((MethodInfo)call.MethodBase).ReturnType;
			if (call.ArgCount == 1)
			{
				Values[name] = call.Args[0];
			}
			if (!Values.TryGetValue(name, out object value) && type != typeof(void) && type != typeof(string))
			{
				value = Activator.CreateInstance(type);
			}
			return new ReturnMessage(call.ArgCount == 1 ? null : value, null, 0, call.LogicalCallContext, call);
		}
	}
}
