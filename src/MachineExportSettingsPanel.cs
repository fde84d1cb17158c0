/*
 * Presents a machine's settings as a tabbed WinForms panel and exposes a few of them as properties
 * that read and write the controls directly, with no stored copy. InitializeLayout has to run
 * first: it builds and localizes the controls, assigns button and icon images, sets keyword
 * tooltips and marks the device group for layout. After other code has set each GroupBox's Tag,
 * AlignUIBasedOnSettings stacks the tagged groups on every page and removes pages left without a
 * visible group. SelectedTab converts between tab page Names and MachineViewTab values, so it
 * relies on those names matching enum members, and pages removed during alignment can no longer be
 * selected.
 */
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
	private Label machineNameLabel;
	private TextBox machineNameTextBox;
	private Label buildVolumeYZSeparatorLabel;
	private ToolTip toolTip;
	private Label offsetLabel;
	private CheckBox folderEnabledCheckBox;
	private PictureBox offsetTopRightPictureBox;
	private PictureBox offsetTopLeftPictureBox;
	private PictureBox offsetBottomRightPictureBox;
	private PictureBox offsetBottomLeftPictureBox;
	private PictureBox offsetCenterPictureBox;
	private Button defaultSupportProfileButton;
	private Button editSupportProfileButton;
	private Button deleteSupportProfileButton;
	private Button copySupportProfileButton;
	private Button addSupportProfileButton;
	private Button defaultPrintProfileButton;
	private Button editPrintProfileButton;
	private Button deletePrintProfileButton;
	private Button copyPrintProfileButton;
	private Button addPrintProfileButton;
	private Button editDeviceItemButton;
	private Button deleteDeviceItemButton;
	private Button copyDeviceItemButton;
	private Button addDeviceItemButton;
	private Button copyPrintProfileToOtherMachineButton;
	private Button copySupportProfileToOtherMachineButton;
	private Button exportPrintProfileButton;
	private Button importPrintProfileButton;
	private CheckBox credentialsEnabledCheckBox;
	private Label credentialsThirdLabel;
	private TextBox credentialsSecondTextBox;
	private TextBox credentialsThirdTextBox;
	private Label credentialsSecondLabel;
	private Button exportSupportProfileButton;
	private Button importSupportProfileButton;
	private Button editPlatformButton;
	private Button deletePlatformButton;
	private Button addPlatformButton;
	private TextBox platformTextBox;
	private Label requiredMaterialLabel;
	private TextBox platformLabelYmaxTextBox;
	private TextBox platformLabelXminTextBox;
	private TextBox platformLabelXmaxTextBox;
	private TextBox platformLabelYminTextBox;
	private Button platformToolButton;
	private TextBox deviceFirstValueTextBox;
	private TextBox deviceSecondValueTextBox;
	private NumericUpDown buildVolumeYNumeric;
	private NumericUpDown buildVolumeXNumeric;
	private NumericUpDown buildVolumeZNumeric;
	private GroupBox machineGroup;
	private Button machineActionButton;
	private LinkLabel headerLinkLabel;
	private Label headerValueLabel;
	private Label headerCaptionLabel;
	private LinkLabel descriptionLinkLabel;
	private Label descriptionCaptionLabel;
	private Label descriptionLabel;
	private Label buildVolumeUnitLabel;
	private Label offsetUnitLabel;
	private Label offsetYLabel;
	private Label offsetXLabel;
	private NumericUpDown offsetYNumeric;
	private NumericUpDown offsetXNumeric;
	/// <summary>
	/// The Name of each page here serves as its key: SelectedTab parses and selects pages by it,
	/// and AlignUIBasedOnSettings removes pages by it.
	/// </summary>
	private TabControl mainTabControl;
	private TabPage generalTab;
	private GroupBox platformGroup;
	private CheckBox platformSecondOptionCheckBox;
	private Panel platformColorPanel;
	private Label platformColorLabel;
	private Label platformLabel;
	private CheckBox platformOptionCheckBox;
	private PictureBox machinePreviewPictureBox;
	private GroupBox buildVolumeGroup;
	private Label resolutionUnitLabel;
	private Label resolutionLabel;
	private Label resolutionSeparatorLabel;
	private NumericUpDown resolutionYNumeric;
	private NumericUpDown resolutionXNumeric;
	private Label zAxisLabel;
	private Label xAxisLabel;
	private Label yAxisLabel;
	private Label buildVolumeXYSeparatorLabel;
	private GroupBox offsetGroup;
	private GroupBox marginGroup;
	private Label marginBottomLeftUnitLabel;
	private Label marginBottomRightUnitLabel;
	private Label marginTopLeftUnitLabel;
	private Label marginTopRightUnitLabel;
	private Label marginTopLeftLabel;
	private Label marginTopRightLabel;
	private Label marginBottomLeftLabel;
	private Label marginBottomRightLabel;
	private NumericUpDown marginTopLeftNumeric;
	private NumericUpDown marginTopRightNumeric;
	private NumericUpDown marginBottomLeftNumeric;
	private NumericUpDown marginBottomRightNumeric;
	private TabPage platformTab;
	private GroupBox platformLabelsGroup;
	private PictureBox axisSystemPictureBox;
	private CheckBox useCustomLabelsCheckBox;
	private Label platformLabelYmaxLabel;
	private Label platformLabelYminLabel;
	private Label platformLabelXmaxLabel;
	private Label platformLabelXminLabel;
	private GroupBox platformSectionGroup;
	private Label buildTableHighLabel;
	private Label buildTableLowLabel;
	private NumericUpDown buildTableHighNumeric;
	private Label buildTableHighUnitLabel;
	private NumericUpDown requiredMaterialNumeric;
	private Label requiredMaterialUnitLabel;
	private NumericUpDown buildTableLowNumeric;
	private Label buildTableLowUnitLabel;
	private TabPage supportProfilesTab;
	private ItemListView supportProfileList;
	private TabPage printProfilesTab;
	private ItemListView printProfileList;
	private TabPage customCodeTab;
	private GroupBox customCodeGroup;
	private CheckBox customCodeEnabledCheckBox;
	private Label customCodeDescriptionLabel;
	private Label endCodeLabel;
	private Label startCodeLabel;
	private TextBox endCodeTextBox;
	private TextBox startCodeTextBox;
	private GroupBox customFileGroup;
	private TextBox customFilePathTextBox;
	private Button customFileLeftButton;
	private Button customFileMiddleButton;
	private Button customFileRightButton;
	private PictureBox customFilePictureBox;
	private CheckBox useCustomFileCheckBox;
	private TabPage outputTab;
	private GroupBox outputOffsetGroup;
	private CheckBox outputOffsetCheckBox;
	private NumericUpDown outputOffsetNumeric;
	private Label outputOffsetLabel;
	private Label outputOffsetUnitLabel;
	private GroupBox outputPreviewGroup;
	private GroupBox layerGroup;
	private Label layerRepeatUnitLabel;
	private NumericUpDown layerRepeatNumeric;
	private Label layerRepeatLabel;
	private NumericUpDown layerHeightNumeric;
	private Label layerHeightUnitLabel;
	private Label layerHeightLabel;
	private Label layerCountUnitLabel;
	private NumericUpDown layerCountNumeric;
	private Label layerCountLabel;
	private GroupBox outputFormatGroup;
	private Label outputFormatLabel;
	private ComboBox outputFormatComboBox;
	private TabPage deviceTab;
	private GroupBox deviceItemsGroup;
	private ItemListView deviceItemList;
	private GroupBox deviceGroup;
	private PictureBox deviceSecondValueInfoPictureBox;
	private PictureBox deviceFirstValueInfoPictureBox;
	private Label deviceSecondUnitLabel;
	private Label deviceSecondValueLabel;
	private PictureBox devicePictureBox;
	private CheckBox deviceSecondOptionCheckBox;
	private CheckBox deviceFirstOptionCheckBox;
	private Label deviceTypeLabel;
	private ComboBox deviceTypeComboBox;
	private Label deviceFirstUnitLabel;
	private Label deviceFirstValueLabel;
	private GroupBox deviceExtraGroup;
	private Label deviceExtraLabel;
	private TextBox deviceExtraTextBox;
	private CheckBox deviceExtraSecondCheckBox;
	private CheckBox deviceExtraFirstCheckBox;
	private GroupBox deviceFileGroup;
	private Label deviceFileLabel;
	private Button deviceFileButton;
	private CheckBox deviceFileCheckBox;
	private TabPage connectionTab;
	private GroupBox intervalGroup;
	private NumericUpDown intervalSecondNumeric;
	private NumericUpDown intervalFirstNumeric;
	private Label intervalSecondLabel;
	private PictureBox intervalIconPictureBox;
	private Label intervalFirstLabel;
	private CheckBox intervalEnabledCheckBox;
	private GroupBox credentialsGroup;
	private PictureBox credentialsIconPictureBox;
	private Label credentialsFirstLabel;
	private TextBox credentialsFirstTextBox;
	private GroupBox accountGroup;
	private PictureBox accountInfoPictureBox;
	private Button accountButton;
	private PictureBox accountIconPictureBox;
	private Label accountTitleLabel;
	private Label accountTypeLabel;
	private ComboBox accountTypeComboBox;
	private Label accountNameLabel;
	private TextBox accountNameTextBox;
	private GroupBox folderGroup;
	private PictureBox folderIconPictureBox;
	private Label folderPathLabel;
	private TextBox folderPathTextBox;
	private GroupBox serverGroup;
	private CheckBox serverOptionCheckBox;
	private Label serverSecondLabel;
	private TextBox serverSecondTextBox;
	private CheckBox serverEnabledCheckBox;
	private TextBox serverAddressTextBox;
	private Label serverAddressLabel;
	private TextBox serverThirdTextBox;
	private Label serverThirdLabel;
	private TabPage notesTab;
	private Label notesLabel;
	private TextBox notesTextBox;
	private PictureBox machinePictureBox;

	#region Initialization
	/// <summary>
	/// Call once, before any other member: all the steps below, and every property and method of
	/// the panel, work on controls that are only in place after InitializeComponent has run.
	/// </summary>
	public void InitializeLayout()
	{
		// Designer setup and localization come before the images and tooltips below, so those
		// assignments are the ones left in place afterwards.
		InitializeComponent();
		ControlHelper.LocalizeControlChildren(this, toolTip);

		//custom images
		credentialsIconPictureBox.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap083());
		intervalIconPictureBox.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap082());
		accountIconPictureBox.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap084());
		folderIconPictureBox.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap085());
		// Buttons of the same kind on different tabs reuse one cached bitmap, so changing an icon
		// means changing every line that names that bitmap.
		editPrintProfileButton.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap158());
		defaultPrintProfileButton.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap157());
		editSupportProfileButton.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap158());
		defaultSupportProfileButton.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap157());
		editDeviceItemButton.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap158());
		editPlatformButton.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap158());
		accountButton.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap158());
		platformToolButton.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap158());
		deletePrintProfileButton.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap161());
		deleteDeviceItemButton.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap161());
		deleteSupportProfileButton.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap161());
		deletePlatformButton.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap161());
		addDeviceItemButton.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap162());
		addPlatformButton.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap162());
		addSupportProfileButton.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap162());
		addPrintProfileButton.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap162());
		exportPrintProfileButton.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap164());
		exportSupportProfileButton.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap164());
		importPrintProfileButton.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap163());
		importSupportProfileButton.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap163());
		copyDeviceItemButton.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap002());
		copySupportProfileButton.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap002());
		copyPrintProfileButton.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap002());
		copyPrintProfileToOtherMachineButton.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap165());
		copySupportProfileToOtherMachineButton.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap165());

		// Each keyword list is joined with a separator string from the string table. The first
		// value box and its info icon show the base keywords, and the second pair shows the
		// extended keywords. A later SetToolTip on the same control replaces this text.
		toolTip.SetToolTip(deviceFirstValueTextBox, string.Join(StringTable.GetString(-1394822389), MiteZa.fsettings.Machine.TemplateKeywords));
		toolTip.SetToolTip(deviceSecondValueTextBox, string.Join(StringTable.GetString(-1394822389), MiteZa.fsettings.Machine.ExtendedTemplateKeywords));
		toolTip.SetToolTip(deviceFirstValueInfoPictureBox, string.Join(StringTable.GetString(-1394822389), MiteZa.fsettings.Machine.TemplateKeywords));
		toolTip.SetToolTip(deviceSecondValueInfoPictureBox, string.Join(StringTable.GetString(-1394822389), MiteZa.fsettings.Machine.ExtendedTemplateKeywords));
		// Both info icons use the same bitmap. Only the tooltip text tells them apart.
		deviceFirstValueInfoPictureBox.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap120());
		deviceSecondValueInfoPictureBox.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap120());

		// Setting this Tag makes AlignUIBasedOnSettings treat the group as visible, so it is laid
		// out and keeps its tab: the slice setup tab's first group (format, file and job name,
		// flip) has no section of its own, and the G-code, export files and packaging stack below it.
		deviceGroup.Tag = true; //enable auto-move as this is the start of the panel
		// The image is assigned before the button is hidden, so showing it later only needs
		// Visible set back to true.
		platformToolButton.Visible = false;
	}
	#endregion

	#region Public methods
	/// <summary>
	/// Maps between the selected tab page's Name and a MachineViewTab member of the same name.
	/// </summary>
	public MachineViewTab SelectedTab
	{
		get
		{
			// Enum.Parse throws ArgumentException when the selected page's Name is not a member
			// name. When no page is selected, SelectedTab is null and reading Name throws.
			return (MachineViewTab)Enum.Parse(typeof(MachineViewTab), mainTabControl.SelectedTab.Name);
		}
		set
		{
			// A defined enum value gives its member name. An undefined numeric value gives digits,
			// which match no page key, so the selection stays as it was.
			var key = value.ToString();
			if (!string.IsNullOrEmpty(key))
			{
				// Pages removed by AlignUIBasedOnSettings fail this check, so asking for such a
				// tab does nothing instead of throwing.
				if (mainTabControl.TabPages.ContainsKey(key))
				{
					mainTabControl.SelectTab(key);
				}
			}
		}
	}
	/// <summary>
	/// Subscriptions go straight to the tab control, so handlers receive the TabControl as sender,
	/// not this panel.
	/// </summary>
	public event EventHandler TabSelectedIndexChanged { add => mainTabControl.SelectedIndexChanged += value; remove => mainTabControl.SelectedIndexChanged -= value; }
	/// <summary>
	/// Precondition: every GroupBox Tag is either null or a bool. Null leaves a group out of
	/// layout, false keeps it in place but not counted, and true stacks it. Only a group's position
	/// and width change here, not its Visible property.
	/// </summary>
	public void AlignUIBasedOnSettings()
	{
		//we show a tabpage only if it contains at leats one element visible
		List<string> tabList = new List<string>();

		foreach (TabPage page in mainTabControl.TabPages)
		{
			bool hasAnyElements = false;
			bool hasElements = false;

			List<GroupBox> visibleGroups = new List<GroupBox>();
			// Only direct children of the page are examined. A GroupBox nested inside another
			// control is neither laid out nor counted.
			foreach (var obj in page.Controls)
			{
				if (obj is GroupBox)
				{
					hasAnyElements = true;
					var group = (GroupBox)obj;
					// A group with a null Tag keeps its designer position, and it still makes the
					// page eligible for removal.
					if (group.Tag != null)
					{
						visibleGroups.Add(group);
					}
				}
			}

			int yCoordinate = 2; //top start here
			// Sorting by the current Top keeps the designer's vertical order, so a second call
			// gives the same stacking.
			foreach (var group in visibleGroups.OrderBy(x => x.Top))
			{
				// The unboxing cast throws InvalidCastException if Tag holds anything other than a
				// bool. A false group stays where it is and can overlap the stacked groups.
				if ((bool)group.Tag)
				{
					hasElements = true;
					// The first group starts at 7. With heights 100 and 50, the first group's Top
					// is 7 and the counter becomes 107, then the second group's Top is 112,
					// leaving 5 pixels between the two groups.
					group.Top = yCoordinate + 5;
					yCoordinate += group.Height + 5;
					group.Left = 5;

					//reposition controls based on UI width
					if (group.Width > page.Width - 100)
					{
						// A group is widened or narrowed only when it comes within 100 pixels of
						// the page width. On a 600-pixel page, a 550-pixel group becomes 590,
						// while a 480-pixel group keeps its width.
						group.Width = page.Width - 10;
					}
				}
			}

			// A page with no GroupBox at all, for example one holding only a label and a text box,
			// is always kept. A page whose groups are all null- or false-tagged is dropped.
			if (!hasElements && hasAnyElements)
			{
				tabList.Add(page.Name);
			}
		}

		// Removal waits until the page loop has finished, because removing from TabPages while
		// enumerating it would invalidate the enumerator. Removed pages are not restored by later
		// calls.
		foreach (string tab in tabList)
		{
			mainTabControl.TabPages.RemoveByKey(tab);
		}
	}
	#endregion

	#region Public properties

	/// <summary>
	/// This has the same name as Control.Name, so code that holds the panel as this type reads and
	/// writes the text box, while code that holds it as a Control still gets the control's own
	/// name.
	/// </summary>
	public string Name { //profile name
		get { return machineNameTextBox.Text; }
		set { machineNameTextBox.Text = value; }
	}
	/// <summary>
	/// Backed only by the header value label's text. Whatever is written is read back unchanged.
	/// </summary>
	public string MachineVersion
	{ //profile version
		get { return headerValueLabel.Text; }
		set { headerValueLabel.Text = value; }
	}
	/// <summary>
	/// Write-only, like the other visibility properties: they set controls and keep no state, so
	/// callers must track the current value themselves.
	/// </summary>
	public bool VersionHistoryLinkVisible
	{
		set { headerLinkLabel.Visible = value; }
	}
	public bool IntegrationVisible
	{
		// A single assignment shows or hides the description text, its caption and its link
		// together.
		set { descriptionLabel.Visible = descriptionCaptionLabel.Visible = descriptionLinkLabel.Visible = value; }
	}
	public bool ManufacturerWebsiteVisible
	{
		set { machineActionButton.Visible = value; }
	}
	public string IntegrationGuide {
		get { return descriptionLabel.Text; }
		set { descriptionLabel.Text = value; }
	}
	/// <summary>
	/// Each set converts the SkiaSharp bitmap into an image the PictureBox can display. Nothing can
	/// be read back through this property.
	/// </summary>
	public SKBitmap MachineImage
	{
		set { machinePictureBox.Image = ControlHelper.ToBitmap2(value); }
	}
	/// <summary>
	/// Handlers are attached to the link label's Click event, not LinkClicked, and receive the link
	/// label as sender.
	/// </summary>
	public event EventHandler VersionHistoryLinkClick { add => headerLinkLabel.Click += value; remove => headerLinkLabel.Click -= value; }
	#endregion
}
