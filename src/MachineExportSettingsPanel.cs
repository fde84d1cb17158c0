using MiteZa;
using MiteZa.fui.Configuration.Panels;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed partial class MachineExportSettingsPanel : UserControl, IMachineView, ILifecycle
{
	private bool supportProfileDetailsHidden;
	EventHandler supportProfileDoubleClickHandler;

	private bool printProfileDetailsHidden;
	EventHandler printProfileDoubleClickHandler;
	private EventHandler layoutHandler;

	private IContainer components;
	private Label titleLabel;
	private TextBox nameTextBox;
	private Label nameCaptionLabel;
	private ToolTip toolTip;
	private NumericUpDown machineSpecNumeric1;
	private NumericUpDown machineSpecNumeric2;
	private NumericUpDown machineSpecNumeric3;
	private GroupBox specGroupBox;
	private TabControl mainTabControl;
	private TabPage generalTabPage;
	private TabPage advancedTabPage;
	private Label specLabel1;
	private Label specLabel2;
	private Label specLabel3;
	private NumericUpDown specNumeric4;
	private NumericUpDown specNumeric5;
	private Label specLabel4;
	private Label specLabel5;
	private PictureBox specPicture1;
	private PictureBox specPicture2;
	private PictureBox specPicture3;
	private PictureBox specPicture4;
	private TabPage imageTabPage;
	private PictureBox machineImageBox;
	private TabPage detailsTabPage;
	private GroupBox detailsGroupBox;
	private Label detailsLabel1;
	private Label detailsLabel2;
	private Label detailsLabel3;
	private Label detailsLabel4;
	private NumericUpDown detailsNumeric1;
	private NumericUpDown detailsNumeric2;
	private NumericUpDown detailsNumeric3;
	private NumericUpDown detailsNumeric4;
	private TabPage limitsTabPage;
	private GroupBox limitsGroupBox1;
	private GroupBox limitsGroupBox2;
	private Label limitsLabel1;
	private Label limitsLabel2;
	private Label limitsLabel3;
	private Label limitsLabel4;
	private Label limitsLabel5;
	private Label limitsLabel6;
	private Label limitsLabel7;
	private NumericUpDown limitsNumeric1;
	private NumericUpDown limitsNumeric2;
	private Label limitsLabel8;
	private Label limitsLabel9;
	private Label limitsLabel10;
	private Label limitsLabel11;
	private Button editSupportProfileButton;
	private Button deleteSupportProfileButton;
	private Button copySupportProfileButton;
	private Button addSupportProfileButton;
	private Button limitsButton5;
	private Button limitsButton6;
	private Button copyPrintProfileButton;
	private Button addPrintProfileButton;
	private GroupBox optionsGroupBox;
	private CheckBox optionsCheckBox1;
	private PictureBox optionsPicture;
	private Button optionsButton;
	private GroupBox optionsGroupBox2;
	private CheckBox optionsCheckBox2;
	private Label optionsLabel1;
	private Label optionsLabel2;
	private Label optionsLabel3;
	private TextBox optionsTextBox1;
	private TextBox optionsTextBox2;
	private CheckBox optionsCheckBox3;
	private GroupBox linkGroupBox;
	private Label linkLabel1;
	private Button linkButton;
	private GroupBox groupBox1;
	private GroupBox groupBox2;
	private GroupBox groupBox3;
	private Button button1;
	private Button button2;
	private Button button3;
	private Button button4;
	private CheckBox checkBox1;
	private CheckBox checkBox2;
	private TextBox descriptionTextBox;
	private Label label1;
	private Label label2;
	private Label label3;
	private ComboBox versionComboBox;
	private TabPage versionTabPage;
	private TextBox versionTextBox;
	private Label versionLabel;
	private GroupBox versionGroupBox;
	private CheckBox versionCheckBox;
	private TextBox versionTextBox2;
	private Label versionLabel2;
	private TextBox versionTextBox3;
	private Label versionLabel3;
	private GroupBox versionGroupBox2;
	private PictureBox versionPicture1;
	private Label versionLabel4;
	private TextBox versionTextBox4;
	private CheckBox versionCheckBox2;
	private GroupBox versionGroupBox3;
	private PictureBox versionPicture2;
	private Button versionButton1;
	private PictureBox versionPicture3;
	private Label versionLabel5;
	private Label versionLabel6;
	private ComboBox versionComboBox2;
	private Label versionLabel7;
	private TextBox versionTextBox5;
	private PictureBox versionPicture4;
	private PictureBox versionPicture5;
	private CheckBox versionCheckBox3;
	private CheckBox versionCheckBox4;
	private PictureBox versionPicture6;
	private TextBox descriptionTextBox2;
	private Label infoLabel1;
	private Label infoLabel2;
	private Label infoLabel3;
	private Label integrationLabel;
	private LinkLabel integrationLinkLabel;
	private PictureBox infoPicture1;
	private PictureBox infoPicture2;
	private GroupBox infoGroupBox;
	private TabPage supportTabPage;
	private TextBox supportTextBox;
	private Label supportLabel1;
	private Button supportButton1;
	private Button defaultSupportProfileButton;
	private Button copyPrintProfileToOtherMachineButton;
	private Button copySupportProfileToOtherMachineButton;
	private Label machineVersionLabel;
	private Label supportLabel2;
	private Label supportLabel3;
	private TextBox supportTextBox2;
	private LinkLabel versionHistoryLink;
	private Button exportPrintProfileButton;
	private Button importPrintProfileButton;
	private GroupBox supportGroupBox;
	private Label supportLabel4;
	private TextBox supportTextBox3;
	private CheckBox supportCheckBox;
	private Label supportLabel5;
	private TextBox supportTextBox4;
	private TextBox supportTextBox5;
	private Label supportLabel6;
	private PictureBox supportPicture;
	private Button exportSupportProfileButton;
	private Button importSupportProfileButton;
	private CheckBox supportCheckBox2;
	private TextBox supportTextBox6;
	private Button supportButton9;
	private Button supportButton10;
	private Button supportButton11;
	private Panel platformColorPanel;
	private Label panelLabel1;
	private Label panelLabel2;
	private Button panelButton;
	private TabPage calibrationTabPage;
	private GroupBox platformSectionGroup;
	private NumericUpDown buildTableLowNumeric;
	private Label calibrationLabel1;
	private Label calibrationLabel2;
	private NumericUpDown requiredMaterialNumeric;
	private Label calibrationLabel3;
	private Label calibrationLabel4;
	private Label calibrationLabel5;
	private NumericUpDown buildTableHighNumeric;
	private Label calibrationLabel6;
	private GroupBox calibrationGroupBox2;
	private PictureBox calibrationPicture;
	private Label calibrationLabel7;
	private CheckBox calibrationCheckBox;
	private Label calibrationLabel8;
	private NumericUpDown calibrationNumeric4;
	private NumericUpDown calibrationNumeric5;
	private GroupBox platformLabelsGroup;
	private CheckBox useCustomLabelsCheckBox;
	private Label calibrationLabel9;
	private Label calibrationLabel10;
	private Label calibrationLabel11;
	private TextBox platformLabelYminTextBox;
	private TextBox platformLabelXmaxTextBox;
	private TextBox platformLabelXminTextBox;
	private TextBox platformLabelYmaxTextBox;
	private Label calibrationLabel12;
	private Button calibrationButton1;
	private CheckBox calibrationCheckBox3;
	private PictureBox axisSystemPictureBox;
	private ItemListView supportProfileList;
	private ItemListView printProfileList;
	private ItemListView thirdSettingsBinding;
	private CheckBox calibrationCheckBox4;
	private Button calibrationButton2;
	private TextBox calibrationTextBox5;
	private TabPage diagnosticsTabPage;
	private GroupBox diagnosticsGroupBox;
	private Label diagnosticsLabel1;
	private ComboBox diagnosticsComboBox;
	private GroupBox diagnosticsGroupBox2;
	private Label diagnosticsLabel2;
	private NumericUpDown diagnosticsNumeric1;
	private Label diagnosticsLabel3;
	private Label diagnosticsLabel4;
	private Label diagnosticsLabel5;
	private NumericUpDown diagnosticsNumeric2;
	private NumericUpDown diagnosticsNumeric3;
	private Label diagnosticsLabel6;
	private Label diagnosticsLabel7;
	private Label diagnosticsLabel8;
	private NumericUpDown diagnosticsNumeric4;
	private Label diagnosticsLabel9;
	private GroupBox diagnosticsGroupBox3;
	private CheckBox diagnosticsCheckBox;
	private GroupBox diagnosticsGroupBox4;
	private Button manufacturerWebsiteButton;

	#region Initialization
	public void InitializeLayout()
	{
		// The designer code creates every child control, so it must run before any field below is
		// used.
		InitializeComponent();
		// The tooltip is passed in so tooltip texts are localized along with the control texts.
		ControlHelper.LocalizeControlChildren(this, toolTip);

		//custom images
		versionPicture3.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap083());
		versionPicture1.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap082());
		supportPicture.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap084());
		calibrationPicture.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap085());
		limitsButton5.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap158());
		supportButton1.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap157());
		editSupportProfileButton.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap158());
		defaultSupportProfileButton.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap157());
		supportButton9.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap158());
		linkButton.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap158());
		optionsButton.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap158());
		panelButton.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap158());
		button2.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap161());
		limitsButton6.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap161());
		deleteSupportProfileButton.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap161());
		supportButton10.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap161());
		calibrationButton1.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap162());
		button4.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap162());
		addSupportProfileButton.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap162());
		addPrintProfileButton.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap162());
		exportPrintProfileButton.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap164());
		exportSupportProfileButton.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap164());
		importPrintProfileButton.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap163());
		importSupportProfileButton.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap163());
		button3.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap002());
		copySupportProfileButton.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap002());
		copyPrintProfileButton.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap002());
		copyPrintProfileToOtherMachineButton.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap165());
		copySupportProfileToOtherMachineButton.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap165());

		// The same keyword lists appear on both the text boxes and their info pictures, joined
		// with a separator from the string table.
		toolTip.SetToolTip(descriptionTextBox, string.Join(StringTable.GetString(-1394822389), MiteZa.fsettings.Machine.TemplateKeywords));
		toolTip.SetToolTip(descriptionTextBox2, string.Join(StringTable.GetString(-1394822389), MiteZa.fsettings.Machine.ExtendedTemplateKeywords));
		toolTip.SetToolTip(infoPicture2, string.Join(StringTable.GetString(-1394822389), MiteZa.fsettings.Machine.TemplateKeywords));
		toolTip.SetToolTip(infoPicture1, string.Join(StringTable.GetString(-1394822389), MiteZa.fsettings.Machine.ExtendedTemplateKeywords));
		infoPicture2.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap120());
		infoPicture1.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap120());

		// Setting this Tag makes AlignUIBasedOnSettings treat the group as visible, so it is laid
		// out and keeps its tab.
		groupBox2.Tag = true; //enable auto-move as this is the start of the panel
		panelButton.Visible = false;
	}
	#endregion

	#region Public methods
	public MachineViewTab SelectedTab
	{
		get
		{
			// The selected page's Name must match a MachineViewTab member, or Enum.Parse throws.
			// If every tab has been removed, SelectedTab is null and this line throws too.
			return Enum.Parse<MachineViewTab>(mainTabControl.SelectedTab.Name);
		}
		set
		{
			// A value with no matching page, such as a removed tab, is ignored without an error.
			var key = value.ToString();
			if (!string.IsNullOrEmpty(key))
			{
				if (mainTabControl.TabPages.ContainsKey(key))
				{
					mainTabControl.SelectTab(key);
				}
			}
		}
	}
	/// <summary>
	/// Handlers go straight onto the tab control, so their sender is the TabControl, not this
	/// panel.
	/// </summary>
	public event EventHandler TabSelectedIndexChanged { add => mainTabControl.SelectedIndexChanged += value; remove => mainTabControl.SelectedIndexChanged -= value; }
	/// <summary>
	/// A tab is removed only when it holds at least one GroupBox and none of them has Tag set to
	/// true. Tabs with no GroupBox at all are always kept. Every non-null group Tag must be a bool,
	/// or the cast below throws.
	/// </summary>
	public void AlignUIBasedOnSettings()
	{
		//we show a tabpage only if it contains at leats one element visible
		List<string> tabList = new List<string>();

		foreach (TabPage page in mainTabControl.TabPages)
		{
			bool hasAnyElements = false;
			bool hasElements = false;

			// Groups whose Tag is null are left out of the layout. They still count toward
			// hasAnyElements, so a tab made only of such groups is removed.
			List<GroupBox> visibleGroups = new List<GroupBox>();
			foreach (var obj in page.Controls)
			{
				if (obj is GroupBox)
				{
					hasAnyElements = true;
					var group = (GroupBox)obj;
					if (group.Tag != null)
					{
						visibleGroups.Add(group);
					}
				}
			}

			int yCoordinate = 2; //top start here
			// Ordering by the current Top keeps the designer's top-to-bottom order while the gaps
			// are closed up. Groups tagged false keep their old position.
			foreach (var group in visibleGroups.OrderBy(x => x.Top))
			{
				if ((bool)group.Tag)
				{
					hasElements = true;
					// Each group sits 5 below the running offset and adds its height plus 5. With
					// heights 100 and 50, the tops are 7 and 112, and the offset ends at 162.
					group.Top = yCoordinate + 5;
					yCoordinate += group.Height + 5;
					group.Left = 5;

					//reposition controls based on UI width
					if (group.Width > page.Width - 100)
					{
						group.Width = page.Width - 10;
					}
				}
			}

			if (!hasElements && hasAnyElements)
			{
				tabList.Add(page.Name);
			}
		}

		// Removal waits until the scan is done so the TabPages collection is not changed while it
		// is being enumerated. Removed tabs cannot come back here, and the SelectedTab setter then
		// ignores their keys.
		foreach (string tab in tabList)
		{
			mainTabControl.TabPages.RemoveByKey(tab);
		}
	}
	#endregion

	#region Public properties

	/// <summary>
	/// This hides Control.Name. Through this type, Name reads and writes the name text box, while
	/// the control's own Name stays unchanged.
	/// </summary>
	public string Name { //profile name
		get { return nameTextBox.Text; }
		set { nameTextBox.Text = value; }
	}
	public string MachineVersion
	{ //profile version
		get { return machineVersionLabel.Text; }
		set { machineVersionLabel.Text = value; }
	}
	public bool VersionHistoryLinkVisible
	{
		set { versionHistoryLink.Visible = value; }
	}
	public bool IntegrationVisible
	{
		// One assignment shows or hides all three integration controls together.
		set { integrationLabel.Visible = infoLabel3.Visible = integrationLinkLabel.Visible = value; }
	}
	public bool ManufacturerWebsiteVisible
	{
		set { manufacturerWebsiteButton.Visible = value; }
	}
	public string IntegrationGuide {
		get { return integrationLabel.Text; }
		set { integrationLabel.Text = value; }
	}
	/// <summary>
	/// The image is converted on every set, and there is no getter to read it back.
	/// </summary>
	public SKBitmap MachineImage
	{
		set { machineImageBox.Image = ControlHelper.ToBitmap2(value); }
	}
	/// <summary>
	/// Handlers are attached to the link itself, so their sender is the LinkLabel.
	/// </summary>
	public event EventHandler VersionHistoryLinkClick { add => versionHistoryLink.Click += value; remove => versionHistoryLink.Click -= value; }
	#endregion
}
