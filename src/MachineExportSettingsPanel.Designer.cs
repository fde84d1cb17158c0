using MiteZa.fui.Configuration.Panels;

public sealed partial class MachineExportSettingsPanel : System.Windows.Forms.UserControl, IMachineView, ILifecycle
{
    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MachineExportSettingsPanel));
        machineNameLabel = new System.Windows.Forms.Label();
        machineNameTextBox = new System.Windows.Forms.TextBox();
        buildVolumeYZSeparatorLabel = new System.Windows.Forms.Label();
        toolTip = new System.Windows.Forms.ToolTip(components);
        offsetLabel = new System.Windows.Forms.Label();
        folderEnabledCheckBox = new System.Windows.Forms.CheckBox();
        offsetTopRightPictureBox = new System.Windows.Forms.PictureBox();
        offsetTopLeftPictureBox = new System.Windows.Forms.PictureBox();
        offsetBottomRightPictureBox = new System.Windows.Forms.PictureBox();
        offsetBottomLeftPictureBox = new System.Windows.Forms.PictureBox();
        offsetCenterPictureBox = new System.Windows.Forms.PictureBox();
        defaultSupportProfileButton = new System.Windows.Forms.Button();
        editSupportProfileButton = new System.Windows.Forms.Button();
        deleteSupportProfileButton = new System.Windows.Forms.Button();
        copySupportProfileButton = new System.Windows.Forms.Button();
        addSupportProfileButton = new System.Windows.Forms.Button();
        defaultPrintProfileButton = new System.Windows.Forms.Button();
        editPrintProfileButton = new System.Windows.Forms.Button();
        deletePrintProfileButton = new System.Windows.Forms.Button();
        copyPrintProfileButton = new System.Windows.Forms.Button();
        addPrintProfileButton = new System.Windows.Forms.Button();
        editDeviceItemButton = new System.Windows.Forms.Button();
        deleteDeviceItemButton = new System.Windows.Forms.Button();
        copyDeviceItemButton = new System.Windows.Forms.Button();
        addDeviceItemButton = new System.Windows.Forms.Button();
        copyPrintProfileToOtherMachineButton = new System.Windows.Forms.Button();
        copySupportProfileToOtherMachineButton = new System.Windows.Forms.Button();
        exportPrintProfileButton = new System.Windows.Forms.Button();
        importPrintProfileButton = new System.Windows.Forms.Button();
        credentialsEnabledCheckBox = new System.Windows.Forms.CheckBox();
        credentialsThirdLabel = new System.Windows.Forms.Label();
        credentialsSecondTextBox = new System.Windows.Forms.TextBox();
        credentialsThirdTextBox = new System.Windows.Forms.TextBox();
        credentialsSecondLabel = new System.Windows.Forms.Label();
        exportSupportProfileButton = new System.Windows.Forms.Button();
        importSupportProfileButton = new System.Windows.Forms.Button();
        editPlatformButton = new System.Windows.Forms.Button();
        deletePlatformButton = new System.Windows.Forms.Button();
        addPlatformButton = new System.Windows.Forms.Button();
        platformTextBox = new System.Windows.Forms.TextBox();
        requiredMaterialLabel = new System.Windows.Forms.Label();
        platformLabelYmaxTextBox = new System.Windows.Forms.TextBox();
        platformLabelXminTextBox = new System.Windows.Forms.TextBox();
        platformLabelXmaxTextBox = new System.Windows.Forms.TextBox();
        platformLabelYminTextBox = new System.Windows.Forms.TextBox();
        platformToolButton = new System.Windows.Forms.Button();
        deviceFirstValueTextBox = new System.Windows.Forms.TextBox();
        deviceSecondValueTextBox = new System.Windows.Forms.TextBox();
        buildVolumeYNumeric = new System.Windows.Forms.NumericUpDown();
        buildVolumeXNumeric = new System.Windows.Forms.NumericUpDown();
        buildVolumeZNumeric = new System.Windows.Forms.NumericUpDown();
        machineGroup = new System.Windows.Forms.GroupBox();
        machineActionButton = new System.Windows.Forms.Button();
        headerLinkLabel = new System.Windows.Forms.LinkLabel();
        headerValueLabel = new System.Windows.Forms.Label();
        headerCaptionLabel = new System.Windows.Forms.Label();
        descriptionLinkLabel = new System.Windows.Forms.LinkLabel();
        descriptionCaptionLabel = new System.Windows.Forms.Label();
        descriptionLabel = new System.Windows.Forms.Label();
        buildVolumeUnitLabel = new System.Windows.Forms.Label();
        offsetUnitLabel = new System.Windows.Forms.Label();
        offsetYLabel = new System.Windows.Forms.Label();
        offsetXLabel = new System.Windows.Forms.Label();
        offsetYNumeric = new System.Windows.Forms.NumericUpDown();
        offsetXNumeric = new System.Windows.Forms.NumericUpDown();
        mainTabControl = new System.Windows.Forms.TabControl();
        generalTab = new System.Windows.Forms.TabPage();
        platformGroup = new System.Windows.Forms.GroupBox();
        platformSecondOptionCheckBox = new System.Windows.Forms.CheckBox();
        platformColorPanel = new System.Windows.Forms.Panel();
        platformColorLabel = new System.Windows.Forms.Label();
        platformLabel = new System.Windows.Forms.Label();
        platformOptionCheckBox = new System.Windows.Forms.CheckBox();
        machinePreviewPictureBox = new System.Windows.Forms.PictureBox();
        buildVolumeGroup = new System.Windows.Forms.GroupBox();
        resolutionUnitLabel = new System.Windows.Forms.Label();
        resolutionLabel = new System.Windows.Forms.Label();
        resolutionSeparatorLabel = new System.Windows.Forms.Label();
        resolutionYNumeric = new System.Windows.Forms.NumericUpDown();
        resolutionXNumeric = new System.Windows.Forms.NumericUpDown();
        zAxisLabel = new System.Windows.Forms.Label();
        xAxisLabel = new System.Windows.Forms.Label();
        yAxisLabel = new System.Windows.Forms.Label();
        buildVolumeXYSeparatorLabel = new System.Windows.Forms.Label();
        offsetGroup = new System.Windows.Forms.GroupBox();
        marginGroup = new System.Windows.Forms.GroupBox();
        marginBottomLeftUnitLabel = new System.Windows.Forms.Label();
        marginBottomRightUnitLabel = new System.Windows.Forms.Label();
        marginTopLeftUnitLabel = new System.Windows.Forms.Label();
        marginTopRightUnitLabel = new System.Windows.Forms.Label();
        marginTopLeftLabel = new System.Windows.Forms.Label();
        marginTopRightLabel = new System.Windows.Forms.Label();
        marginBottomLeftLabel = new System.Windows.Forms.Label();
        marginBottomRightLabel = new System.Windows.Forms.Label();
        marginTopLeftNumeric = new System.Windows.Forms.NumericUpDown();
        marginTopRightNumeric = new System.Windows.Forms.NumericUpDown();
        marginBottomLeftNumeric = new System.Windows.Forms.NumericUpDown();
        marginBottomRightNumeric = new System.Windows.Forms.NumericUpDown();
        platformTab = new System.Windows.Forms.TabPage();
        platformLabelsGroup = new System.Windows.Forms.GroupBox();
        axisSystemPictureBox = new System.Windows.Forms.PictureBox();
        useCustomLabelsCheckBox = new System.Windows.Forms.CheckBox();
        platformLabelYmaxLabel = new System.Windows.Forms.Label();
        platformLabelYminLabel = new System.Windows.Forms.Label();
        platformLabelXmaxLabel = new System.Windows.Forms.Label();
        platformLabelXminLabel = new System.Windows.Forms.Label();
        platformSectionGroup = new System.Windows.Forms.GroupBox();
        buildTableHighLabel = new System.Windows.Forms.Label();
        buildTableLowLabel = new System.Windows.Forms.Label();
        buildTableHighNumeric = new System.Windows.Forms.NumericUpDown();
        buildTableHighUnitLabel = new System.Windows.Forms.Label();
        requiredMaterialNumeric = new System.Windows.Forms.NumericUpDown();
        requiredMaterialUnitLabel = new System.Windows.Forms.Label();
        buildTableLowNumeric = new System.Windows.Forms.NumericUpDown();
        buildTableLowUnitLabel = new System.Windows.Forms.Label();
        supportProfilesTab = new System.Windows.Forms.TabPage();
        supportProfileList = new ItemListView();
        printProfilesTab = new System.Windows.Forms.TabPage();
        printProfileList = new ItemListView();
        customCodeTab = new System.Windows.Forms.TabPage();
        customCodeGroup = new System.Windows.Forms.GroupBox();
        customCodeEnabledCheckBox = new System.Windows.Forms.CheckBox();
        customCodeDescriptionLabel = new System.Windows.Forms.Label();
        endCodeLabel = new System.Windows.Forms.Label();
        startCodeLabel = new System.Windows.Forms.Label();
        endCodeTextBox = new System.Windows.Forms.TextBox();
        startCodeTextBox = new System.Windows.Forms.TextBox();
        customFileGroup = new System.Windows.Forms.GroupBox();
        customFilePathTextBox = new System.Windows.Forms.TextBox();
        customFileLeftButton = new System.Windows.Forms.Button();
        customFileMiddleButton = new System.Windows.Forms.Button();
        customFileRightButton = new System.Windows.Forms.Button();
        customFilePictureBox = new System.Windows.Forms.PictureBox();
        useCustomFileCheckBox = new System.Windows.Forms.CheckBox();
        outputTab = new System.Windows.Forms.TabPage();
        outputOffsetGroup = new System.Windows.Forms.GroupBox();
        outputOffsetCheckBox = new System.Windows.Forms.CheckBox();
        outputOffsetNumeric = new System.Windows.Forms.NumericUpDown();
        outputOffsetLabel = new System.Windows.Forms.Label();
        outputOffsetUnitLabel = new System.Windows.Forms.Label();
        outputPreviewGroup = new System.Windows.Forms.GroupBox();
        layerGroup = new System.Windows.Forms.GroupBox();
        layerRepeatUnitLabel = new System.Windows.Forms.Label();
        layerRepeatNumeric = new System.Windows.Forms.NumericUpDown();
        layerRepeatLabel = new System.Windows.Forms.Label();
        layerHeightNumeric = new System.Windows.Forms.NumericUpDown();
        layerHeightUnitLabel = new System.Windows.Forms.Label();
        layerHeightLabel = new System.Windows.Forms.Label();
        layerCountUnitLabel = new System.Windows.Forms.Label();
        layerCountNumeric = new System.Windows.Forms.NumericUpDown();
        layerCountLabel = new System.Windows.Forms.Label();
        outputFormatGroup = new System.Windows.Forms.GroupBox();
        outputFormatLabel = new System.Windows.Forms.Label();
        outputFormatComboBox = new System.Windows.Forms.ComboBox();
        deviceTab = new System.Windows.Forms.TabPage();
        deviceItemsGroup = new System.Windows.Forms.GroupBox();
        deviceItemList = new ItemListView();
        deviceGroup = new System.Windows.Forms.GroupBox();
        deviceSecondValueInfoPictureBox = new System.Windows.Forms.PictureBox();
        deviceFirstValueInfoPictureBox = new System.Windows.Forms.PictureBox();
        deviceSecondUnitLabel = new System.Windows.Forms.Label();
        deviceSecondValueLabel = new System.Windows.Forms.Label();
        devicePictureBox = new System.Windows.Forms.PictureBox();
        deviceSecondOptionCheckBox = new System.Windows.Forms.CheckBox();
        deviceFirstOptionCheckBox = new System.Windows.Forms.CheckBox();
        deviceTypeLabel = new System.Windows.Forms.Label();
        deviceTypeComboBox = new System.Windows.Forms.ComboBox();
        deviceFirstUnitLabel = new System.Windows.Forms.Label();
        deviceFirstValueLabel = new System.Windows.Forms.Label();
        deviceExtraGroup = new System.Windows.Forms.GroupBox();
        deviceExtraLabel = new System.Windows.Forms.Label();
        deviceExtraTextBox = new System.Windows.Forms.TextBox();
        deviceExtraSecondCheckBox = new System.Windows.Forms.CheckBox();
        deviceExtraFirstCheckBox = new System.Windows.Forms.CheckBox();
        deviceFileGroup = new System.Windows.Forms.GroupBox();
        deviceFileLabel = new System.Windows.Forms.Label();
        deviceFileButton = new System.Windows.Forms.Button();
        deviceFileCheckBox = new System.Windows.Forms.CheckBox();
        connectionTab = new System.Windows.Forms.TabPage();
        intervalGroup = new System.Windows.Forms.GroupBox();
        intervalSecondNumeric = new System.Windows.Forms.NumericUpDown();
        intervalFirstNumeric = new System.Windows.Forms.NumericUpDown();
        intervalSecondLabel = new System.Windows.Forms.Label();
        intervalIconPictureBox = new System.Windows.Forms.PictureBox();
        intervalFirstLabel = new System.Windows.Forms.Label();
        intervalEnabledCheckBox = new System.Windows.Forms.CheckBox();
        credentialsGroup = new System.Windows.Forms.GroupBox();
        credentialsIconPictureBox = new System.Windows.Forms.PictureBox();
        credentialsFirstLabel = new System.Windows.Forms.Label();
        credentialsFirstTextBox = new System.Windows.Forms.TextBox();
        accountGroup = new System.Windows.Forms.GroupBox();
        accountInfoPictureBox = new System.Windows.Forms.PictureBox();
        accountButton = new System.Windows.Forms.Button();
        accountIconPictureBox = new System.Windows.Forms.PictureBox();
        accountTitleLabel = new System.Windows.Forms.Label();
        accountTypeLabel = new System.Windows.Forms.Label();
        accountTypeComboBox = new System.Windows.Forms.ComboBox();
        accountNameLabel = new System.Windows.Forms.Label();
        accountNameTextBox = new System.Windows.Forms.TextBox();
        folderGroup = new System.Windows.Forms.GroupBox();
        folderIconPictureBox = new System.Windows.Forms.PictureBox();
        folderPathLabel = new System.Windows.Forms.Label();
        folderPathTextBox = new System.Windows.Forms.TextBox();
        serverGroup = new System.Windows.Forms.GroupBox();
        serverOptionCheckBox = new System.Windows.Forms.CheckBox();
        serverSecondLabel = new System.Windows.Forms.Label();
        serverSecondTextBox = new System.Windows.Forms.TextBox();
        serverEnabledCheckBox = new System.Windows.Forms.CheckBox();
        serverAddressTextBox = new System.Windows.Forms.TextBox();
        serverAddressLabel = new System.Windows.Forms.Label();
        serverThirdTextBox = new System.Windows.Forms.TextBox();
        serverThirdLabel = new System.Windows.Forms.Label();
        notesTab = new System.Windows.Forms.TabPage();
        notesLabel = new System.Windows.Forms.Label();
        notesTextBox = new System.Windows.Forms.TextBox();
        machinePictureBox = new System.Windows.Forms.PictureBox();
        ((System.ComponentModel.ISupportInitialize)(offsetTopRightPictureBox)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(offsetTopLeftPictureBox)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(offsetBottomRightPictureBox)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(offsetBottomLeftPictureBox)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(offsetCenterPictureBox)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(buildVolumeYNumeric)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(buildVolumeXNumeric)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(buildVolumeZNumeric)).BeginInit();
        machineGroup.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(offsetYNumeric)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(offsetXNumeric)).BeginInit();
        mainTabControl.SuspendLayout();
        generalTab.SuspendLayout();
        platformGroup.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(machinePreviewPictureBox)).BeginInit();
        buildVolumeGroup.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(resolutionYNumeric)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(resolutionXNumeric)).BeginInit();
        offsetGroup.SuspendLayout();
        marginGroup.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(marginTopLeftNumeric)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(marginTopRightNumeric)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(marginBottomLeftNumeric)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(marginBottomRightNumeric)).BeginInit();
        platformTab.SuspendLayout();
        platformLabelsGroup.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(axisSystemPictureBox)).BeginInit();
        platformSectionGroup.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(buildTableHighNumeric)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(requiredMaterialNumeric)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(buildTableLowNumeric)).BeginInit();
        supportProfilesTab.SuspendLayout();
        printProfilesTab.SuspendLayout();
        customCodeTab.SuspendLayout();
        customCodeGroup.SuspendLayout();
        customFileGroup.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(customFilePictureBox)).BeginInit();
        outputTab.SuspendLayout();
        outputOffsetGroup.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(outputOffsetNumeric)).BeginInit();
        layerGroup.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(layerRepeatNumeric)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(layerHeightNumeric)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(layerCountNumeric)).BeginInit();
        outputFormatGroup.SuspendLayout();
        deviceTab.SuspendLayout();
        deviceItemsGroup.SuspendLayout();
        deviceGroup.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(deviceSecondValueInfoPictureBox)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(deviceFirstValueInfoPictureBox)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(devicePictureBox)).BeginInit();
        deviceExtraGroup.SuspendLayout();
        deviceFileGroup.SuspendLayout();
        connectionTab.SuspendLayout();
        intervalGroup.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(intervalSecondNumeric)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(intervalFirstNumeric)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(intervalIconPictureBox)).BeginInit();
        credentialsGroup.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(credentialsIconPictureBox)).BeginInit();
        accountGroup.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(accountInfoPictureBox)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(accountIconPictureBox)).BeginInit();
        folderGroup.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(folderIconPictureBox)).BeginInit();
        serverGroup.SuspendLayout();
        notesTab.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(machinePictureBox)).BeginInit();
        SuspendLayout();
        // 
        // machineNameLabel
        // 
        machineNameLabel.AutoSize = true;
        machineNameLabel.Location = new System.Drawing.Point(7, 16);
        machineNameLabel.Name = StringTable.Get(-1394774121);
        machineNameLabel.Size = new System.Drawing.Size(74, 15);
        machineNameLabel.TabIndex = 41;
        machineNameLabel.Text = StringTable.Get(-1394865968);
        // 
        // machineNameTextBox
        // 
        machineNameTextBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
        machineNameTextBox.Location = new System.Drawing.Point(165, 13);
        machineNameTextBox.Name = StringTable.Get(-1394689719);
        machineNameTextBox.Size = new System.Drawing.Size(432, 23);
        machineNameTextBox.TabIndex = 40;
        toolTip.SetToolTip(machineNameTextBox, StringTable.Get(-1394700134));
        // 
        // buildVolumeYZSeparatorLabel
        // 
        buildVolumeYZSeparatorLabel.AutoSize = true;
        buildVolumeYZSeparatorLabel.Location = new System.Drawing.Point(225, 37);
        buildVolumeYZSeparatorLabel.Name = StringTable.Get(-1394694932);
        buildVolumeYZSeparatorLabel.Size = new System.Drawing.Size(13, 15);
        buildVolumeYZSeparatorLabel.TabIndex = 31;
        buildVolumeYZSeparatorLabel.Text = StringTable.Get(-1394743472);
        // 
        // offsetLabel
        // 
        offsetLabel.AutoSize = true;
        offsetLabel.Location = new System.Drawing.Point(9, 29);
        offsetLabel.Name = StringTable.Get(-1394777112);
        offsetLabel.Size = new System.Drawing.Size(74, 15);
        offsetLabel.TabIndex = 84;
        offsetLabel.Text = StringTable.Get(-1394854780);
        toolTip.SetToolTip(offsetLabel, StringTable.Get(-1394854799));
        // 
        // folderEnabledCheckBox
        // 
        folderEnabledCheckBox.AutoSize = true;
        folderEnabledCheckBox.Location = new System.Drawing.Point(38, 21);
        folderEnabledCheckBox.Name = StringTable.Get(-1394700185);
        folderEnabledCheckBox.Size = new System.Drawing.Size(202, 19);
        folderEnabledCheckBox.TabIndex = 141;
        folderEnabledCheckBox.Text = StringTable.Get(-1394860800);
        toolTip.SetToolTip(folderEnabledCheckBox, StringTable.Get(-1394861331));
        folderEnabledCheckBox.UseVisualStyleBackColor = true;
        // 
        // offsetTopRightPictureBox
        // 
        offsetTopRightPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
        offsetTopRightPictureBox.Location = new System.Drawing.Point(326, 64);
        offsetTopRightPictureBox.Name = StringTable.Get(-1394700219);
        offsetTopRightPictureBox.Size = new System.Drawing.Size(16, 16);
        offsetTopRightPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        offsetTopRightPictureBox.TabIndex = 92;
        offsetTopRightPictureBox.TabStop = false;
        toolTip.SetToolTip(offsetTopRightPictureBox, StringTable.Get(-1394847535));
        // 
        // offsetTopLeftPictureBox
        // 
        offsetTopLeftPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
        offsetTopLeftPictureBox.Location = new System.Drawing.Point(282, 64);
        offsetTopLeftPictureBox.Name = StringTable.Get(-1394700228);
        offsetTopLeftPictureBox.Size = new System.Drawing.Size(16, 16);
        offsetTopLeftPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        offsetTopLeftPictureBox.TabIndex = 91;
        offsetTopLeftPictureBox.TabStop = false;
        toolTip.SetToolTip(offsetTopLeftPictureBox, StringTable.Get(-1394847505));
        // 
        // offsetBottomRightPictureBox
        // 
        offsetBottomRightPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
        offsetBottomRightPictureBox.Location = new System.Drawing.Point(326, 87);
        offsetBottomRightPictureBox.Name = StringTable.Get(-1394700268);
        offsetBottomRightPictureBox.Size = new System.Drawing.Size(16, 16);
        offsetBottomRightPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        offsetBottomRightPictureBox.TabIndex = 90;
        offsetBottomRightPictureBox.TabStop = false;
        toolTip.SetToolTip(offsetBottomRightPictureBox, StringTable.Get(-1394814509));
        // 
        // offsetBottomLeftPictureBox
        // 
        offsetBottomLeftPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
        offsetBottomLeftPictureBox.Location = new System.Drawing.Point(282, 87);
        offsetBottomLeftPictureBox.Name = StringTable.Get(-1394700280);
        offsetBottomLeftPictureBox.Size = new System.Drawing.Size(16, 16);
        offsetBottomLeftPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        offsetBottomLeftPictureBox.TabIndex = 89;
        offsetBottomLeftPictureBox.TabStop = false;
        toolTip.SetToolTip(offsetBottomLeftPictureBox, StringTable.Get(-1394814492));
        // 
        // offsetCenterPictureBox
        // 
        offsetCenterPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
        offsetCenterPictureBox.Location = new System.Drawing.Point(304, 76);
        offsetCenterPictureBox.Name = StringTable.Get(-1394699795);
        offsetCenterPictureBox.Size = new System.Drawing.Size(16, 16);
        offsetCenterPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        offsetCenterPictureBox.TabIndex = 88;
        offsetCenterPictureBox.TabStop = false;
        toolTip.SetToolTip(offsetCenterPictureBox, StringTable.Get(-1394699834));
        // 
        // defaultSupportProfileButton
        // 
        defaultSupportProfileButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
        defaultSupportProfileButton.Location = new System.Drawing.Point(605, 6);
        defaultSupportProfileButton.Name = StringTable.Get(-1394699831);
        defaultSupportProfileButton.Size = new System.Drawing.Size(45, 25);
        defaultSupportProfileButton.TabIndex = 30;
        toolTip.SetToolTip(defaultSupportProfileButton, StringTable.Get(-1394863043));
        defaultSupportProfileButton.UseVisualStyleBackColor = true;
        // 
        // editSupportProfileButton
        // 
        editSupportProfileButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
        editSupportProfileButton.Location = new System.Drawing.Point(655, 6);
        editSupportProfileButton.Name = StringTable.Get(-1394699885);
        editSupportProfileButton.Size = new System.Drawing.Size(45, 25);
        editSupportProfileButton.TabIndex = 23;
        toolTip.SetToolTip(editSupportProfileButton, StringTable.Get(-1394804127));
        editSupportProfileButton.UseVisualStyleBackColor = true;
        // 
        // deleteSupportProfileButton
        // 
        deleteSupportProfileButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
        deleteSupportProfileButton.Location = new System.Drawing.Point(555, 6);
        deleteSupportProfileButton.Name = StringTable.Get(-1394699916);
        deleteSupportProfileButton.Size = new System.Drawing.Size(45, 25);
        deleteSupportProfileButton.TabIndex = 22;
        toolTip.SetToolTip(deleteSupportProfileButton, StringTable.Get(-1394818284));
        deleteSupportProfileButton.UseVisualStyleBackColor = true;
        // 
        // copySupportProfileButton
        // 
        copySupportProfileButton.Location = new System.Drawing.Point(354, 6);
        copySupportProfileButton.Name = StringTable.Get(-1394699949);
        copySupportProfileButton.Size = new System.Drawing.Size(45, 25);
        copySupportProfileButton.TabIndex = 21;
        toolTip.SetToolTip(copySupportProfileButton, StringTable.Get(-1394834234));
        copySupportProfileButton.UseVisualStyleBackColor = true;
        // 
        // addSupportProfileButton
        // 
        addSupportProfileButton.Location = new System.Drawing.Point(304, 6);
        addSupportProfileButton.Name = StringTable.Get(-1394699980);
        addSupportProfileButton.Size = new System.Drawing.Size(45, 25);
        addSupportProfileButton.TabIndex = 20;
        toolTip.SetToolTip(addSupportProfileButton, StringTable.Get(-1394817194));
        addSupportProfileButton.UseVisualStyleBackColor = true;
        // 
        // defaultPrintProfileButton
        // 
        defaultPrintProfileButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
        defaultPrintProfileButton.Location = new System.Drawing.Point(606, 6);
        defaultPrintProfileButton.Name = StringTable.Get(-1394700010);
        defaultPrintProfileButton.Size = new System.Drawing.Size(45, 25);
        defaultPrintProfileButton.TabIndex = 29;
        toolTip.SetToolTip(defaultPrintProfileButton, StringTable.Get(-1394863043));
        defaultPrintProfileButton.UseVisualStyleBackColor = true;
        // 
        // editPrintProfileButton
        // 
        editPrintProfileButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
        editPrintProfileButton.Location = new System.Drawing.Point(655, 6);
        editPrintProfileButton.Name = StringTable.Get(-1394700018);
        editPrintProfileButton.Size = new System.Drawing.Size(45, 25);
        editPrintProfileButton.TabIndex = 28;
        toolTip.SetToolTip(editPrintProfileButton, StringTable.Get(-1394804127));
        editPrintProfileButton.UseVisualStyleBackColor = true;
        // 
        // deletePrintProfileButton
        // 
        deletePrintProfileButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
        deletePrintProfileButton.Location = new System.Drawing.Point(557, 6);
        deletePrintProfileButton.Name = StringTable.Get(-1394696479);
        deletePrintProfileButton.Size = new System.Drawing.Size(45, 25);
        deletePrintProfileButton.TabIndex = 27;
        toolTip.SetToolTip(deletePrintProfileButton, StringTable.Get(-1394818284));
        deletePrintProfileButton.UseVisualStyleBackColor = true;
        // 
        // copyPrintProfileButton
        // 
        copyPrintProfileButton.Location = new System.Drawing.Point(361, 6);
        copyPrintProfileButton.Name = StringTable.Get(-1394696510);
        copyPrintProfileButton.Size = new System.Drawing.Size(45, 25);
        copyPrintProfileButton.TabIndex = 26;
        toolTip.SetToolTip(copyPrintProfileButton, StringTable.Get(-1394834234));
        copyPrintProfileButton.UseVisualStyleBackColor = true;
        // 
        // addPrintProfileButton
        // 
        addPrintProfileButton.Location = new System.Drawing.Point(312, 6);
        addPrintProfileButton.Name = StringTable.Get(-1394696539);
        addPrintProfileButton.Size = new System.Drawing.Size(45, 25);
        addPrintProfileButton.TabIndex = 25;
        toolTip.SetToolTip(addPrintProfileButton, StringTable.Get(-1394817194));
        addPrintProfileButton.UseVisualStyleBackColor = true;
        // 
        // editDeviceItemButton
        // 
        editDeviceItemButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
        editDeviceItemButton.Location = new System.Drawing.Point(634, 12);
        editDeviceItemButton.Name = StringTable.Get(-1394696551);
        editDeviceItemButton.Size = new System.Drawing.Size(45, 25);
        editDeviceItemButton.TabIndex = 33;
        toolTip.SetToolTip(editDeviceItemButton, StringTable.Get(-1394804127));
        editDeviceItemButton.UseVisualStyleBackColor = true;
        // 
        // deleteDeviceItemButton
        // 
        deleteDeviceItemButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
        deleteDeviceItemButton.Location = new System.Drawing.Point(586, 12);
        deleteDeviceItemButton.Name = StringTable.Get(-1394696578);
        deleteDeviceItemButton.Size = new System.Drawing.Size(45, 25);
        deleteDeviceItemButton.TabIndex = 32;
        toolTip.SetToolTip(deleteDeviceItemButton, StringTable.Get(-1394818284));
        deleteDeviceItemButton.UseVisualStyleBackColor = true;
        // 
        // copyDeviceItemButton
        // 
        copyDeviceItemButton.Location = new System.Drawing.Point(538, 12);
        copyDeviceItemButton.Name = StringTable.Get(-1394696623);
        copyDeviceItemButton.Size = new System.Drawing.Size(45, 25);
        copyDeviceItemButton.TabIndex = 31;
        toolTip.SetToolTip(copyDeviceItemButton, StringTable.Get(-1394834234));
        copyDeviceItemButton.UseVisualStyleBackColor = true;
        // 
        // addDeviceItemButton
        // 
        addDeviceItemButton.Location = new System.Drawing.Point(490, 12);
        addDeviceItemButton.Name = StringTable.Get(-1394696650);
        addDeviceItemButton.Size = new System.Drawing.Size(45, 25);
        addDeviceItemButton.TabIndex = 30;
        toolTip.SetToolTip(addDeviceItemButton, StringTable.Get(-1394817194));
        addDeviceItemButton.UseVisualStyleBackColor = true;
        // 
        // copyPrintProfileToOtherMachineButton
        // 
        copyPrintProfileToOtherMachineButton.Location = new System.Drawing.Point(508, 6);
        copyPrintProfileToOtherMachineButton.Name = StringTable.Get(-1394696660);
        copyPrintProfileToOtherMachineButton.Size = new System.Drawing.Size(45, 25);
        copyPrintProfileToOtherMachineButton.TabIndex = 30;
        toolTip.SetToolTip(copyPrintProfileToOtherMachineButton, StringTable.Get(-1394812641));
        copyPrintProfileToOtherMachineButton.UseVisualStyleBackColor = true;
        // 
        // copySupportProfileToOtherMachineButton
        // 
        copySupportProfileToOtherMachineButton.Location = new System.Drawing.Point(505, 6);
        copySupportProfileToOtherMachineButton.Name = StringTable.Get(-1394696207);
        copySupportProfileToOtherMachineButton.Size = new System.Drawing.Size(45, 25);
        copySupportProfileToOtherMachineButton.TabIndex = 31;
        toolTip.SetToolTip(copySupportProfileToOtherMachineButton, StringTable.Get(-1394812641));
        copySupportProfileToOtherMachineButton.UseVisualStyleBackColor = true;
        // 
        // exportPrintProfileButton
        // 
        exportPrintProfileButton.Location = new System.Drawing.Point(410, 6);
        exportPrintProfileButton.Name = StringTable.Get(-1394696252);
        exportPrintProfileButton.Size = new System.Drawing.Size(45, 25);
        exportPrintProfileButton.TabIndex = 32;
        toolTip.SetToolTip(exportPrintProfileButton, StringTable.Get(-1394854385));
        exportPrintProfileButton.UseVisualStyleBackColor = true;
        // 
        // importPrintProfileButton
        // 
        importPrintProfileButton.Location = new System.Drawing.Point(459, 6);
        importPrintProfileButton.Name = StringTable.Get(-1394696283);
        importPrintProfileButton.Size = new System.Drawing.Size(45, 25);
        importPrintProfileButton.TabIndex = 31;
        toolTip.SetToolTip(importPrintProfileButton, StringTable.Get(-1394741275));
        importPrintProfileButton.UseVisualStyleBackColor = true;
        // 
        // credentialsEnabledCheckBox
        // 
        credentialsEnabledCheckBox.AutoSize = true;
        credentialsEnabledCheckBox.Location = new System.Drawing.Point(38, 21);
        credentialsEnabledCheckBox.Name = StringTable.Get(-1394696314);
        credentialsEnabledCheckBox.Size = new System.Drawing.Size(173, 19);
        credentialsEnabledCheckBox.TabIndex = 141;
        credentialsEnabledCheckBox.Text = StringTable.Get(-1394858681);
        toolTip.SetToolTip(credentialsEnabledCheckBox, StringTable.Get(-1394858681));
        credentialsEnabledCheckBox.UseVisualStyleBackColor = true;
        // 
        // credentialsThirdLabel
        // 
        credentialsThirdLabel.AutoSize = true;
        credentialsThirdLabel.Location = new System.Drawing.Point(10, 95);
        credentialsThirdLabel.Name = StringTable.Get(-1394688046);
        credentialsThirdLabel.Size = new System.Drawing.Size(126, 15);
        credentialsThirdLabel.TabIndex = 145;
        credentialsThirdLabel.Text = StringTable.Get(-1394858609);
        toolTip.SetToolTip(credentialsThirdLabel, StringTable.Get(-1394858651));
        // 
        // credentialsSecondTextBox
        // 
        credentialsSecondTextBox.Location = new System.Drawing.Point(231, 66);
        credentialsSecondTextBox.Name = StringTable.Get(-1394696328);
        credentialsSecondTextBox.Size = new System.Drawing.Size(210, 23);
        credentialsSecondTextBox.TabIndex = 146;
        toolTip.SetToolTip(credentialsSecondTextBox, StringTable.Get(-1394858558));
        // 
        // credentialsThirdTextBox
        // 
        credentialsThirdTextBox.Location = new System.Drawing.Point(231, 92);
        credentialsThirdTextBox.Name = StringTable.Get(-1394696381);
        credentialsThirdTextBox.Size = new System.Drawing.Size(210, 23);
        credentialsThirdTextBox.TabIndex = 147;
        toolTip.SetToolTip(credentialsThirdTextBox, StringTable.Get(-1394858558));
        // 
        // credentialsSecondLabel
        // 
        credentialsSecondLabel.AutoSize = true;
        credentialsSecondLabel.Location = new System.Drawing.Point(10, 69);
        credentialsSecondLabel.Name = StringTable.Get(-1394782542);
        credentialsSecondLabel.Size = new System.Drawing.Size(142, 15);
        credentialsSecondLabel.TabIndex = 148;
        credentialsSecondLabel.Text = StringTable.Get(-1394858528);
        toolTip.SetToolTip(credentialsSecondLabel, StringTable.Get(-1394858558));
        // 
        // exportSupportProfileButton
        // 
        exportSupportProfileButton.Location = new System.Drawing.Point(405, 6);
        exportSupportProfileButton.Name = StringTable.Get(-1394696414);
        exportSupportProfileButton.Size = new System.Drawing.Size(45, 25);
        exportSupportProfileButton.TabIndex = 34;
        toolTip.SetToolTip(exportSupportProfileButton, StringTable.Get(-1394854385));
        exportSupportProfileButton.UseVisualStyleBackColor = true;
        // 
        // importSupportProfileButton
        // 
        importSupportProfileButton.Location = new System.Drawing.Point(454, 6);
        importSupportProfileButton.Name = StringTable.Get(-1394696447);
        importSupportProfileButton.Size = new System.Drawing.Size(45, 25);
        importSupportProfileButton.TabIndex = 33;
        toolTip.SetToolTip(importSupportProfileButton, StringTable.Get(-1394741275));
        importSupportProfileButton.UseVisualStyleBackColor = true;
        // 
        // editPlatformButton
        // 
        editPlatformButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
        editPlatformButton.Location = new System.Drawing.Point(350, 14);
        editPlatformButton.Name = StringTable.Get(-1394696992);
        editPlatformButton.Size = new System.Drawing.Size(45, 25);
        editPlatformButton.TabIndex = 100;
        toolTip.SetToolTip(editPlatformButton, StringTable.Get(-1394804127));
        editPlatformButton.UseVisualStyleBackColor = true;
        // 
        // deletePlatformButton
        // 
        deletePlatformButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
        deletePlatformButton.Location = new System.Drawing.Point(299, 14);
        deletePlatformButton.Name = StringTable.Get(-1394697017);
        deletePlatformButton.Size = new System.Drawing.Size(45, 25);
        deletePlatformButton.TabIndex = 99;
        toolTip.SetToolTip(deletePlatformButton, StringTable.Get(-1394818284));
        deletePlatformButton.UseVisualStyleBackColor = true;
        // 
        // addPlatformButton
        // 
        addPlatformButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        addPlatformButton.Location = new System.Drawing.Point(195, 14);
        addPlatformButton.Name = StringTable.Get(-1394697028);
        addPlatformButton.Size = new System.Drawing.Size(98, 25);
        addPlatformButton.TabIndex = 98;
        addPlatformButton.Text = StringTable.Get(-1394853067);
        toolTip.SetToolTip(addPlatformButton, StringTable.Get(-1394817194));
        addPlatformButton.UseVisualStyleBackColor = true;
        // 
        // platformTextBox
        // 
        platformTextBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
        platformTextBox.Location = new System.Drawing.Point(97, 101);
        platformTextBox.Name = StringTable.Get(-1394697071);
        platformTextBox.ReadOnly = true;
        platformTextBox.Size = new System.Drawing.Size(196, 23);
        platformTextBox.TabIndex = 101;
        toolTip.SetToolTip(platformTextBox, StringTable.Get(-1394700134));
        // 
        // requiredMaterialLabel
        // 
        requiredMaterialLabel.AutoSize = true;
        requiredMaterialLabel.Location = new System.Drawing.Point(13, 28);
        requiredMaterialLabel.Name = StringTable.Get(-1394692841);
        requiredMaterialLabel.Size = new System.Drawing.Size(150, 15);
        requiredMaterialLabel.TabIndex = 87;
        requiredMaterialLabel.Text = StringTable.Get(-1394863720);
        toolTip.SetToolTip(requiredMaterialLabel, StringTable.Get(-1394863750));
        // 
        // platformLabelYmaxTextBox
        // 
        platformLabelYmaxTextBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
        platformLabelYmaxTextBox.Location = new System.Drawing.Point(260, 52);
        platformLabelYmaxTextBox.Name = StringTable.Get(-1394697097);
        platformLabelYmaxTextBox.Size = new System.Drawing.Size(194, 23);
        platformLabelYmaxTextBox.TabIndex = 88;
        toolTip.SetToolTip(platformLabelYmaxTextBox, StringTable.Get(-1394700134));
        // 
        // platformLabelXminTextBox
        // 
        platformLabelXminTextBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
        platformLabelXminTextBox.Location = new System.Drawing.Point(36, 89);
        platformLabelXminTextBox.Name = StringTable.Get(-1394697120);
        platformLabelXminTextBox.Size = new System.Drawing.Size(194, 23);
        platformLabelXminTextBox.TabIndex = 89;
        toolTip.SetToolTip(platformLabelXminTextBox, StringTable.Get(-1394700134));
        // 
        // platformLabelXmaxTextBox
        // 
        platformLabelXmaxTextBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
        platformLabelXmaxTextBox.Location = new System.Drawing.Point(488, 85);
        platformLabelXmaxTextBox.Name = StringTable.Get(-1394697127);
        platformLabelXmaxTextBox.Size = new System.Drawing.Size(194, 23);
        platformLabelXmaxTextBox.TabIndex = 90;
        toolTip.SetToolTip(platformLabelXmaxTextBox, StringTable.Get(-1394700134));
        // 
        // platformLabelYminTextBox
        // 
        platformLabelYminTextBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
        platformLabelYminTextBox.Location = new System.Drawing.Point(260, 118);
        platformLabelYminTextBox.Name = StringTable.Get(-1394697166);
        platformLabelYminTextBox.Size = new System.Drawing.Size(193, 23);
        platformLabelYminTextBox.TabIndex = 91;
        toolTip.SetToolTip(platformLabelYminTextBox, StringTable.Get(-1394700134));
        // 
        // platformToolButton
        // 
        platformToolButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
        platformToolButton.Location = new System.Drawing.Point(144, 14);
        platformToolButton.Name = StringTable.Get(-1394697173);
        platformToolButton.Size = new System.Drawing.Size(45, 25);
        platformToolButton.TabIndex = 105;
        toolTip.SetToolTip(platformToolButton, StringTable.Get(-1394821687));
        platformToolButton.UseVisualStyleBackColor = true;
        // 
        // deviceFirstValueTextBox
        // 
        deviceFirstValueTextBox.Location = new System.Drawing.Point(238, 50);
        deviceFirstValueTextBox.Name = StringTable.Get(-1394697213);
        deviceFirstValueTextBox.Size = new System.Drawing.Size(169, 23);
        deviceFirstValueTextBox.TabIndex = 115;
        // 
        // deviceSecondValueTextBox
        // 
        deviceSecondValueTextBox.Location = new System.Drawing.Point(238, 78);
        deviceSecondValueTextBox.Name = StringTable.Get(-1394696712);
        deviceSecondValueTextBox.Size = new System.Drawing.Size(169, 23);
        deviceSecondValueTextBox.TabIndex = 124;
        // 
        // buildVolumeYNumeric
        // 
        buildVolumeYNumeric.DecimalPlaces = 3;
        buildVolumeYNumeric.Location = new System.Drawing.Point(144, 35);
        buildVolumeYNumeric.Maximum = new decimal(new int[] { 20000, 0, 0, 0 });
        buildVolumeYNumeric.Name = StringTable.Get(-1394785151);
        buildVolumeYNumeric.Size = new System.Drawing.Size(75, 23);
        buildVolumeYNumeric.TabIndex = 74;
        buildVolumeYNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        buildVolumeYNumeric.Value = new decimal(new int[] { 100, 0, 0, 0 });
        // 
        // buildVolumeXNumeric
        // 
        buildVolumeXNumeric.DecimalPlaces = 3;
        buildVolumeXNumeric.Location = new System.Drawing.Point(9, 35);
        buildVolumeXNumeric.Maximum = new decimal(new int[] { 20000, 0, 0, 0 });
        buildVolumeXNumeric.Name = StringTable.Get(-1394785160);
        buildVolumeXNumeric.Size = new System.Drawing.Size(79, 23);
        buildVolumeXNumeric.TabIndex = 75;
        buildVolumeXNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        buildVolumeXNumeric.Value = new decimal(new int[] { 100, 0, 0, 0 });
        // 
        // buildVolumeZNumeric
        // 
        buildVolumeZNumeric.DecimalPlaces = 3;
        buildVolumeZNumeric.Location = new System.Drawing.Point(279, 35);
        buildVolumeZNumeric.Maximum = new decimal(new int[] { 20000, 0, 0, 0 });
        buildVolumeZNumeric.Name = StringTable.Get(-1394785110);
        buildVolumeZNumeric.Size = new System.Drawing.Size(69, 23);
        buildVolumeZNumeric.TabIndex = 79;
        buildVolumeZNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        buildVolumeZNumeric.Value = new decimal(new int[] { 100, 0, 0, 0 });
        // 
        // machineGroup
        // 
        machineGroup.Controls.Add(machineActionButton);
        machineGroup.Controls.Add(headerLinkLabel);
        machineGroup.Controls.Add(headerValueLabel);
        machineGroup.Controls.Add(headerCaptionLabel);
        machineGroup.Controls.Add(descriptionLinkLabel);
        machineGroup.Controls.Add(descriptionCaptionLabel);
        machineGroup.Controls.Add(descriptionLabel);
        machineGroup.Controls.Add(machineNameTextBox);
        machineGroup.Controls.Add(machineNameLabel);
        machineGroup.Location = new System.Drawing.Point(3, 2);
        machineGroup.Name = StringTable.Get(-1394777559);
        machineGroup.Size = new System.Drawing.Size(604, 107);
        machineGroup.TabIndex = 90;
        machineGroup.TabStop = false;
        // 
        // machineActionButton
        // 
        machineActionButton.Location = new System.Drawing.Point(426, 65);
        machineActionButton.Name = StringTable.Get(-1394696738);
        machineActionButton.Size = new System.Drawing.Size(171, 32);
        machineActionButton.TabIndex = 152;
        machineActionButton.Text = StringTable.Get(-1394845578);
        machineActionButton.UseVisualStyleBackColor = true;
        // 
        // headerLinkLabel
        // 
        headerLinkLabel.AutoSize = true;
        headerLinkLabel.Location = new System.Drawing.Point(279, 41);
        headerLinkLabel.Name = StringTable.Get(-1394696770);
        headerLinkLabel.Size = new System.Drawing.Size(83, 15);
        headerLinkLabel.TabIndex = 100;
        headerLinkLabel.TabStop = true;
        headerLinkLabel.Text = StringTable.Get(-1394845063);
        headerLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // headerValueLabel
        // 
        headerValueLabel.AutoSize = true;
        headerValueLabel.Location = new System.Drawing.Point(164, 41);
        headerValueLabel.Name = StringTable.Get(-1394776913);
        headerValueLabel.Size = new System.Drawing.Size(110, 15);
        headerValueLabel.TabIndex = 99;
        headerValueLabel.Text = StringTable.Get(-1394696816);
        // 
        // headerCaptionLabel
        // 
        headerCaptionLabel.AutoSize = true;
        headerCaptionLabel.Location = new System.Drawing.Point(7, 41);
        headerCaptionLabel.Name = StringTable.Get(-1394786297);
        headerCaptionLabel.Size = new System.Drawing.Size(45, 15);
        headerCaptionLabel.TabIndex = 98;
        headerCaptionLabel.Text = StringTable.Get(-1394845065);
        // 
        // descriptionLinkLabel
        // 
        descriptionLinkLabel.AutoSize = true;
        descriptionLinkLabel.Location = new System.Drawing.Point(7, 84);
        descriptionLinkLabel.Name = StringTable.Get(-1394696842);
        descriptionLinkLabel.Size = new System.Drawing.Size(36, 15);
        descriptionLinkLabel.TabIndex = 44;
        descriptionLinkLabel.TabStop = true;
        descriptionLinkLabel.Text = StringTable.Get(-1394696873);
        descriptionLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // descriptionCaptionLabel
        // 
        descriptionCaptionLabel.AutoSize = true;
        descriptionCaptionLabel.Location = new System.Drawing.Point(7, 65);
        descriptionCaptionLabel.Name = StringTable.Get(-1394696868);
        descriptionCaptionLabel.Size = new System.Drawing.Size(116, 15);
        descriptionCaptionLabel.TabIndex = 43;
        descriptionCaptionLabel.Text = StringTable.Get(-1394862273);
        // 
        // descriptionLabel
        // 
        descriptionLabel.BackColor = System.Drawing.Color.White;
        descriptionLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        descriptionLabel.Location = new System.Drawing.Point(165, 65);
        descriptionLabel.Name = StringTable.Get(-1394696912);
        descriptionLabel.Size = new System.Drawing.Size(255, 32);
        descriptionLabel.TabIndex = 42;
        descriptionLabel.Text = StringTable.Get(-1394696941);
        // 
        // buildVolumeUnitLabel
        // 
        buildVolumeUnitLabel.AutoSize = true;
        buildVolumeUnitLabel.Location = new System.Drawing.Point(354, 37);
        buildVolumeUnitLabel.Name = StringTable.Get(-1394777889);
        buildVolumeUnitLabel.Size = new System.Drawing.Size(37, 15);
        buildVolumeUnitLabel.TabIndex = 86;
        buildVolumeUnitLabel.Text = StringTable.Get(-1394774970);
        // 
        // offsetUnitLabel
        // 
        offsetUnitLabel.AutoSize = true;
        offsetUnitLabel.Location = new System.Drawing.Point(225, 76);
        offsetUnitLabel.Name = StringTable.Get(-1394777100);
        offsetUnitLabel.Size = new System.Drawing.Size(37, 15);
        offsetUnitLabel.TabIndex = 85;
        offsetUnitLabel.Text = StringTable.Get(-1394774970);
        // 
        // offsetYLabel
        // 
        offsetYLabel.AutoSize = true;
        offsetYLabel.Location = new System.Drawing.Point(141, 56);
        offsetYLabel.Name = StringTable.Get(-1394777125);
        offsetYLabel.Size = new System.Drawing.Size(14, 15);
        offsetYLabel.TabIndex = 83;
        offsetYLabel.Text = StringTable.Get(-1394791378);
        // 
        // offsetXLabel
        // 
        offsetXLabel.AutoSize = true;
        offsetXLabel.Location = new System.Drawing.Point(9, 58);
        offsetXLabel.Name = StringTable.Get(-1394776787);
        offsetXLabel.Size = new System.Drawing.Size(14, 15);
        offsetXLabel.TabIndex = 82;
        offsetXLabel.Text = StringTable.Get(-1394791386);
        // 
        // offsetYNumeric
        // 
        offsetYNumeric.DecimalPlaces = 4;
        offsetYNumeric.Location = new System.Drawing.Point(144, 72);
        offsetYNumeric.Maximum = new decimal(new int[] { 20000, 0, 0, 0 });
        offsetYNumeric.Minimum = new decimal(new int[] { 20000, 0, 0, int.MinValue });
        offsetYNumeric.Name = StringTable.Get(-1394696936);
        offsetYNumeric.Size = new System.Drawing.Size(75, 23);
        offsetYNumeric.TabIndex = 80;
        offsetYNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        // 
        // offsetXNumeric
        // 
        offsetXNumeric.DecimalPlaces = 4;
        offsetXNumeric.Location = new System.Drawing.Point(12, 73);
        offsetXNumeric.Maximum = new decimal(new int[] { 20000, 0, 0, 0 });
        offsetXNumeric.Minimum = new decimal(new int[] { 20000, 0, 0, int.MinValue });
        offsetXNumeric.Name = StringTable.Get(-1394697475);
        offsetXNumeric.Size = new System.Drawing.Size(76, 23);
        offsetXNumeric.TabIndex = 81;
        offsetXNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        // 
        // mainTabControl
        // 
        mainTabControl.Controls.Add(generalTab);
        mainTabControl.Controls.Add(platformTab);
        mainTabControl.Controls.Add(supportProfilesTab);
        mainTabControl.Controls.Add(printProfilesTab);
        mainTabControl.Controls.Add(customCodeTab);
        mainTabControl.Controls.Add(outputTab);
        mainTabControl.Controls.Add(deviceTab);
        mainTabControl.Controls.Add(connectionTab);
        mainTabControl.Controls.Add(notesTab);
        mainTabControl.Location = new System.Drawing.Point(3, 114);
        mainTabControl.Name = StringTable.Get(-1394697518);
        mainTabControl.SelectedIndex = 0;
        mainTabControl.Size = new System.Drawing.Size(714, 541);
        mainTabControl.TabIndex = 93;
        // 
        // generalTab
        // 
        generalTab.Controls.Add(platformGroup);
        generalTab.Controls.Add(machinePreviewPictureBox);
        generalTab.Controls.Add(buildVolumeGroup);
        generalTab.Controls.Add(offsetGroup);
        generalTab.Controls.Add(marginGroup);
        generalTab.Location = new System.Drawing.Point(4, 24);
        generalTab.Name = StringTable.Get(-1394697536);
        generalTab.Padding = new System.Windows.Forms.Padding(3);
        generalTab.Size = new System.Drawing.Size(706, 513);
        generalTab.TabIndex = 3;
        generalTab.Text = StringTable.Get(-1394814707);
        generalTab.UseVisualStyleBackColor = true;
        // 
        // platformGroup
        // 
        platformGroup.Controls.Add(platformSecondOptionCheckBox);
        platformGroup.Controls.Add(platformToolButton);
        platformGroup.Controls.Add(platformColorPanel);
        platformGroup.Controls.Add(platformColorLabel);
        platformGroup.Controls.Add(platformLabel);
        platformGroup.Controls.Add(platformTextBox);
        platformGroup.Controls.Add(editPlatformButton);
        platformGroup.Controls.Add(deletePlatformButton);
        platformGroup.Controls.Add(addPlatformButton);
        platformGroup.Controls.Add(platformOptionCheckBox);
        platformGroup.Location = new System.Drawing.Point(6, 129);
        platformGroup.Name = StringTable.Get(-1394697543);
        platformGroup.Size = new System.Drawing.Size(401, 127);
        platformGroup.TabIndex = 95;
        platformGroup.TabStop = false;
        platformGroup.Text = StringTable.Get(-1394811212);
        // 
        // platformSecondOptionCheckBox
        // 
        platformSecondOptionCheckBox.Location = new System.Drawing.Point(7, 72);
        platformSecondOptionCheckBox.Name = StringTable.Get(-1394697576);
        platformSecondOptionCheckBox.Size = new System.Drawing.Size(211, 19);
        platformSecondOptionCheckBox.TabIndex = 106;
        platformSecondOptionCheckBox.Text = StringTable.Get(-1394813492);
        platformSecondOptionCheckBox.UseVisualStyleBackColor = true;
        // 
        // platformColorPanel
        // 
        platformColorPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        platformColorPanel.Cursor = System.Windows.Forms.Cursors.Hand;
        platformColorPanel.Location = new System.Drawing.Point(299, 101);
        platformColorPanel.Name = StringTable.Get(-1394697625);
        platformColorPanel.Size = new System.Drawing.Size(96, 19);
        platformColorPanel.TabIndex = 104;
        // 
        // platformColorLabel
        // 
        platformColorLabel.AutoSize = true;
        platformColorLabel.Location = new System.Drawing.Point(301, 85);
        platformColorLabel.Name = StringTable.Get(-1394785959);
        platformColorLabel.Size = new System.Drawing.Size(36, 15);
        platformColorLabel.TabIndex = 103;
        platformColorLabel.Text = StringTable.Get(-1394809773);
        // 
        // platformLabel
        // 
        platformLabel.AutoSize = true;
        platformLabel.Location = new System.Drawing.Point(9, 104);
        platformLabel.Name = StringTable.Get(-1394697634);
        platformLabel.Size = new System.Drawing.Size(25, 15);
        platformLabel.TabIndex = 102;
        platformLabel.Text = StringTable.Get(-1394804100);
        // 
        // platformOptionCheckBox
        // 
        platformOptionCheckBox.Location = new System.Drawing.Point(8, 47);
        platformOptionCheckBox.Name = StringTable.Get(-1394697650);
        platformOptionCheckBox.Size = new System.Drawing.Size(211, 19);
        platformOptionCheckBox.TabIndex = 97;
        platformOptionCheckBox.Text = StringTable.Get(-1394816459);
        platformOptionCheckBox.UseVisualStyleBackColor = true;
        // 
        // machinePreviewPictureBox
        // 
        machinePreviewPictureBox.BackColor = System.Drawing.Color.White;
        machinePreviewPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        machinePreviewPictureBox.Location = new System.Drawing.Point(413, 12);
        machinePreviewPictureBox.Name = StringTable.Get(-1394697685);
        machinePreviewPictureBox.Size = new System.Drawing.Size(287, 332);
        machinePreviewPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
        machinePreviewPictureBox.TabIndex = 94;
        machinePreviewPictureBox.TabStop = false;
        // 
        // buildVolumeGroup
        // 
        buildVolumeGroup.Controls.Add(resolutionUnitLabel);
        buildVolumeGroup.Controls.Add(resolutionLabel);
        buildVolumeGroup.Controls.Add(resolutionSeparatorLabel);
        buildVolumeGroup.Controls.Add(resolutionYNumeric);
        buildVolumeGroup.Controls.Add(resolutionXNumeric);
        buildVolumeGroup.Controls.Add(zAxisLabel);
        buildVolumeGroup.Controls.Add(xAxisLabel);
        buildVolumeGroup.Controls.Add(yAxisLabel);
        buildVolumeGroup.Controls.Add(buildVolumeXYSeparatorLabel);
        buildVolumeGroup.Controls.Add(buildVolumeXNumeric);
        buildVolumeGroup.Controls.Add(buildVolumeUnitLabel);
        buildVolumeGroup.Controls.Add(buildVolumeYZSeparatorLabel);
        buildVolumeGroup.Controls.Add(buildVolumeZNumeric);
        buildVolumeGroup.Controls.Add(buildVolumeYNumeric);
        buildVolumeGroup.Location = new System.Drawing.Point(6, 6);
        buildVolumeGroup.Name = StringTable.Get(-1394697715);
        buildVolumeGroup.Size = new System.Drawing.Size(401, 117);
        buildVolumeGroup.TabIndex = 93;
        buildVolumeGroup.TabStop = false;
        buildVolumeGroup.Text = StringTable.Get(-1394814707);
        // 
        // resolutionUnitLabel
        // 
        resolutionUnitLabel.AutoSize = true;
        resolutionUnitLabel.Location = new System.Drawing.Point(225, 88);
        resolutionUnitLabel.Name = StringTable.Get(-1394697236);
        resolutionUnitLabel.Size = new System.Drawing.Size(28, 15);
        resolutionUnitLabel.TabIndex = 95;
        resolutionUnitLabel.Text = StringTable.Get(-1394689358);
        // 
        // resolutionLabel
        // 
        resolutionLabel.AutoSize = true;
        resolutionLabel.Location = new System.Drawing.Point(6, 66);
        resolutionLabel.Name = StringTable.Get(-1394697274);
        resolutionLabel.Size = new System.Drawing.Size(81, 15);
        resolutionLabel.TabIndex = 91;
        resolutionLabel.Text = StringTable.Get(-1394842758);
        // 
        // resolutionSeparatorLabel
        // 
        resolutionSeparatorLabel.AutoSize = true;
        resolutionSeparatorLabel.Location = new System.Drawing.Point(104, 86);
        resolutionSeparatorLabel.Name = StringTable.Get(-1394783247);
        resolutionSeparatorLabel.Size = new System.Drawing.Size(13, 15);
        resolutionSeparatorLabel.TabIndex = 92;
        resolutionSeparatorLabel.Text = StringTable.Get(-1394743472);
        // 
        // resolutionYNumeric
        // 
        resolutionYNumeric.Increment = new decimal(new int[] { 2, 0, 0, 0 });
        resolutionYNumeric.Location = new System.Drawing.Point(144, 84);
        resolutionYNumeric.Maximum = new decimal(new int[] { 200000, 0, 0, 0 });
        resolutionYNumeric.Minimum = new decimal(new int[] { 10, 0, 0, 0 });
        resolutionYNumeric.Name = StringTable.Get(-1394697282);
        resolutionYNumeric.Size = new System.Drawing.Size(75, 23);
        resolutionYNumeric.TabIndex = 93;
        resolutionYNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        resolutionYNumeric.Value = new decimal(new int[] { 100, 0, 0, 0 });
        // 
        // resolutionXNumeric
        // 
        resolutionXNumeric.Increment = new decimal(new int[] { 4, 0, 0, 0 });
        resolutionXNumeric.Location = new System.Drawing.Point(11, 84);
        resolutionXNumeric.Maximum = new decimal(new int[] { 200000, 0, 0, 0 });
        resolutionXNumeric.Minimum = new decimal(new int[] { 10, 0, 0, 0 });
        resolutionXNumeric.Name = StringTable.Get(-1394697325);
        resolutionXNumeric.Size = new System.Drawing.Size(77, 23);
        resolutionXNumeric.TabIndex = 94;
        resolutionXNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        resolutionXNumeric.Value = new decimal(new int[] { 100, 0, 0, 0 });
        // 
        // zAxisLabel
        // 
        zAxisLabel.AutoSize = true;
        zAxisLabel.ForeColor = System.Drawing.Color.Silver;
        zAxisLabel.Location = new System.Drawing.Point(276, 19);
        zAxisLabel.Name = StringTable.Get(-1394778290);
        zAxisLabel.Size = new System.Drawing.Size(14, 15);
        zAxisLabel.TabIndex = 90;
        zAxisLabel.Text = StringTable.Get(-1394797898);
        // 
        // xAxisLabel
        // 
        xAxisLabel.AutoSize = true;
        xAxisLabel.ForeColor = System.Drawing.Color.Silver;
        xAxisLabel.Location = new System.Drawing.Point(8, 19);
        xAxisLabel.Name = StringTable.Get(-1394776774);
        xAxisLabel.Size = new System.Drawing.Size(14, 15);
        xAxisLabel.TabIndex = 88;
        xAxisLabel.Text = StringTable.Get(-1394791386);
        // 
        // yAxisLabel
        // 
        yAxisLabel.AutoSize = true;
        yAxisLabel.ForeColor = System.Drawing.Color.Silver;
        yAxisLabel.Location = new System.Drawing.Point(141, 19);
        yAxisLabel.Name = StringTable.Get(-1394775847);
        yAxisLabel.Size = new System.Drawing.Size(14, 15);
        yAxisLabel.TabIndex = 89;
        yAxisLabel.Text = StringTable.Get(-1394791378);
        // 
        // buildVolumeXYSeparatorLabel
        // 
        buildVolumeXYSeparatorLabel.AutoSize = true;
        buildVolumeXYSeparatorLabel.Location = new System.Drawing.Point(104, 37);
        buildVolumeXYSeparatorLabel.Name = StringTable.Get(-1394777284);
        buildVolumeXYSeparatorLabel.Size = new System.Drawing.Size(13, 15);
        buildVolumeXYSeparatorLabel.TabIndex = 87;
        buildVolumeXYSeparatorLabel.Text = StringTable.Get(-1394743472);
        // 
        // offsetGroup
        // 
        offsetGroup.Controls.Add(offsetTopRightPictureBox);
        offsetGroup.Controls.Add(offsetYNumeric);
        offsetGroup.Controls.Add(offsetTopLeftPictureBox);
        offsetGroup.Controls.Add(offsetXLabel);
        offsetGroup.Controls.Add(offsetYLabel);
        offsetGroup.Controls.Add(offsetXNumeric);
        offsetGroup.Controls.Add(offsetBottomRightPictureBox);
        offsetGroup.Controls.Add(offsetUnitLabel);
        offsetGroup.Controls.Add(offsetBottomLeftPictureBox);
        offsetGroup.Controls.Add(offsetCenterPictureBox);
        offsetGroup.Controls.Add(offsetLabel);
        offsetGroup.Location = new System.Drawing.Point(5, 260);
        offsetGroup.Name = StringTable.Get(-1394697336);
        offsetGroup.Size = new System.Drawing.Size(401, 112);
        offsetGroup.TabIndex = 92;
        offsetGroup.TabStop = false;
        offsetGroup.Text = StringTable.Get(-1394854806);
        // 
        // marginGroup
        // 
        marginGroup.Controls.Add(marginBottomLeftUnitLabel);
        marginGroup.Controls.Add(marginBottomRightUnitLabel);
        marginGroup.Controls.Add(marginTopLeftUnitLabel);
        marginGroup.Controls.Add(marginTopRightUnitLabel);
        marginGroup.Controls.Add(marginTopLeftLabel);
        marginGroup.Controls.Add(marginTopRightLabel);
        marginGroup.Controls.Add(marginBottomLeftLabel);
        marginGroup.Controls.Add(marginBottomRightLabel);
        marginGroup.Controls.Add(marginTopLeftNumeric);
        marginGroup.Controls.Add(marginTopRightNumeric);
        marginGroup.Controls.Add(marginBottomLeftNumeric);
        marginGroup.Controls.Add(marginBottomRightNumeric);
        marginGroup.Location = new System.Drawing.Point(4, 377);
        marginGroup.Name = StringTable.Get(-1394697365);
        marginGroup.Size = new System.Drawing.Size(401, 131);
        marginGroup.TabIndex = 91;
        marginGroup.TabStop = false;
        marginGroup.Text = StringTable.Get(-1394811184);
        // 
        // marginBottomLeftUnitLabel
        // 
        marginBottomLeftUnitLabel.AutoSize = true;
        marginBottomLeftUnitLabel.Location = new System.Drawing.Point(94, 93);
        marginBottomLeftUnitLabel.Name = StringTable.Get(-1394786195);
        marginBottomLeftUnitLabel.Size = new System.Drawing.Size(37, 15);
        marginBottomLeftUnitLabel.TabIndex = 90;
        marginBottomLeftUnitLabel.Text = StringTable.Get(-1394774970);
        // 
        // marginBottomRightUnitLabel
        // 
        marginBottomRightUnitLabel.AutoSize = true;
        marginBottomRightUnitLabel.Location = new System.Drawing.Point(225, 93);
        marginBottomRightUnitLabel.Name = StringTable.Get(-1394783169);
        marginBottomRightUnitLabel.Size = new System.Drawing.Size(37, 15);
        marginBottomRightUnitLabel.TabIndex = 89;
        marginBottomRightUnitLabel.Text = StringTable.Get(-1394774970);
        // 
        // marginTopLeftUnitLabel
        // 
        marginTopLeftUnitLabel.AutoSize = true;
        marginTopLeftUnitLabel.Location = new System.Drawing.Point(94, 48);
        marginTopLeftUnitLabel.Name = StringTable.Get(-1394783155);
        marginTopLeftUnitLabel.Size = new System.Drawing.Size(37, 15);
        marginTopLeftUnitLabel.TabIndex = 88;
        marginTopLeftUnitLabel.Text = StringTable.Get(-1394774970);
        // 
        // marginTopRightUnitLabel
        // 
        marginTopRightUnitLabel.AutoSize = true;
        marginTopRightUnitLabel.Location = new System.Drawing.Point(225, 48);
        marginTopRightUnitLabel.Name = StringTable.Get(-1394775288);
        marginTopRightUnitLabel.Size = new System.Drawing.Size(37, 15);
        marginTopRightUnitLabel.TabIndex = 87;
        marginTopRightUnitLabel.Text = StringTable.Get(-1394774970);
        // 
        // marginTopLeftLabel
        // 
        marginTopLeftLabel.AutoSize = true;
        marginTopLeftLabel.Location = new System.Drawing.Point(9, 25);
        marginTopLeftLabel.Name = StringTable.Get(-1394774118);
        marginTopLeftLabel.Size = new System.Drawing.Size(52, 15);
        marginTopLeftLabel.TabIndex = 66;
        marginTopLeftLabel.Text = StringTable.Get(-1394857890);
        marginTopLeftLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // marginTopRightLabel
        // 
        marginTopRightLabel.AutoSize = true;
        marginTopRightLabel.Location = new System.Drawing.Point(141, 25);
        marginTopRightLabel.Name = StringTable.Get(-1394775235);
        marginTopRightLabel.Size = new System.Drawing.Size(60, 15);
        marginTopRightLabel.TabIndex = 67;
        marginTopRightLabel.Text = StringTable.Get(-1394838920);
        marginTopRightLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // marginBottomLeftLabel
        // 
        marginBottomLeftLabel.AutoSize = true;
        marginBottomLeftLabel.Location = new System.Drawing.Point(9, 75);
        marginBottomLeftLabel.Name = StringTable.Get(-1394775861);
        marginBottomLeftLabel.Size = new System.Drawing.Size(72, 15);
        marginBottomLeftLabel.TabIndex = 68;
        marginBottomLeftLabel.Text = StringTable.Get(-1394814951);
        // 
        // marginBottomRightLabel
        // 
        marginBottomRightLabel.AutoSize = true;
        marginBottomRightLabel.Location = new System.Drawing.Point(141, 75);
        marginBottomRightLabel.Name = StringTable.Get(-1394775221);
        marginBottomRightLabel.Size = new System.Drawing.Size(51, 15);
        marginBottomRightLabel.TabIndex = 69;
        marginBottomRightLabel.Text = StringTable.Get(-1394846922);
        // 
        // marginTopLeftNumeric
        // 
        marginTopLeftNumeric.DecimalPlaces = 4;
        marginTopLeftNumeric.Location = new System.Drawing.Point(9, 46);
        marginTopLeftNumeric.Maximum = new decimal(new int[] { 20000, 0, 0, 0 });
        marginTopLeftNumeric.Name = StringTable.Get(-1394697405);
        marginTopLeftNumeric.Size = new System.Drawing.Size(79, 23);
        marginTopLeftNumeric.TabIndex = 80;
        marginTopLeftNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        marginTopLeftNumeric.Value = new decimal(new int[] { 100, 0, 0, 0 });
        // 
        // marginTopRightNumeric
        // 
        marginTopRightNumeric.DecimalPlaces = 4;
        marginTopRightNumeric.Location = new System.Drawing.Point(144, 46);
        marginTopRightNumeric.Maximum = new decimal(new int[] { 20000, 0, 0, 0 });
        marginTopRightNumeric.Name = StringTable.Get(-1394697413);
        marginTopRightNumeric.Size = new System.Drawing.Size(75, 23);
        marginTopRightNumeric.TabIndex = 81;
        marginTopRightNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        marginTopRightNumeric.Value = new decimal(new int[] { 100, 0, 0, 0 });
        // 
        // marginBottomLeftNumeric
        // 
        marginBottomLeftNumeric.DecimalPlaces = 4;
        marginBottomLeftNumeric.Location = new System.Drawing.Point(9, 91);
        marginBottomLeftNumeric.Maximum = new decimal(new int[] { 20000, 0, 0, 0 });
        marginBottomLeftNumeric.Name = StringTable.Get(-1394697453);
        marginBottomLeftNumeric.Size = new System.Drawing.Size(79, 23);
        marginBottomLeftNumeric.TabIndex = 82;
        marginBottomLeftNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        marginBottomLeftNumeric.Value = new decimal(new int[] { 100, 0, 0, 0 });
        // 
        // marginBottomRightNumeric
        // 
        marginBottomRightNumeric.DecimalPlaces = 4;
        marginBottomRightNumeric.Location = new System.Drawing.Point(144, 91);
        marginBottomRightNumeric.Maximum = new decimal(new int[] { 20000, 0, 0, 0 });
        marginBottomRightNumeric.Name = StringTable.Get(-1394697461);
        marginBottomRightNumeric.Size = new System.Drawing.Size(74, 23);
        marginBottomRightNumeric.TabIndex = 83;
        marginBottomRightNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        marginBottomRightNumeric.Value = new decimal(new int[] { 100, 0, 0, 0 });
        // 
        // platformTab
        // 
        platformTab.Controls.Add(platformLabelsGroup);
        platformTab.Controls.Add(platformSectionGroup);
        platformTab.Location = new System.Drawing.Point(4, 24);
        platformTab.Name = StringTable.Get(-1394698013);
        platformTab.Padding = new System.Windows.Forms.Padding(3);
        platformTab.Size = new System.Drawing.Size(706, 513);
        platformTab.TabIndex = 7;
        platformTab.Text = StringTable.Get(-1394865774);
        platformTab.UseVisualStyleBackColor = true;
        // 
        // platformLabelsGroup
        // 
        platformLabelsGroup.Controls.Add(axisSystemPictureBox);
        platformLabelsGroup.Controls.Add(useCustomLabelsCheckBox);
        platformLabelsGroup.Controls.Add(platformLabelYmaxLabel);
        platformLabelsGroup.Controls.Add(platformLabelYminLabel);
        platformLabelsGroup.Controls.Add(platformLabelXmaxLabel);
        platformLabelsGroup.Controls.Add(platformLabelYminTextBox);
        platformLabelsGroup.Controls.Add(platformLabelXmaxTextBox);
        platformLabelsGroup.Controls.Add(platformLabelXminTextBox);
        platformLabelsGroup.Controls.Add(platformLabelYmaxTextBox);
        platformLabelsGroup.Controls.Add(platformLabelXminLabel);
        platformLabelsGroup.Location = new System.Drawing.Point(3, 147);
        platformLabelsGroup.Name = StringTable.Get(-1394698017);
        platformLabelsGroup.Size = new System.Drawing.Size(700, 150);
        platformLabelsGroup.TabIndex = 1;
        platformLabelsGroup.TabStop = false;
        platformLabelsGroup.Text = StringTable.Get(-1394857229);
        // 
        // axisSystemPictureBox
        // 
        axisSystemPictureBox.BackColor = System.Drawing.Color.White;
        axisSystemPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
        axisSystemPictureBox.Location = new System.Drawing.Point(331, 75);
        axisSystemPictureBox.Name = StringTable.Get(-1394698063);
        axisSystemPictureBox.Size = new System.Drawing.Size(40, 40);
        axisSystemPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
        axisSystemPictureBox.TabIndex = 99;
        axisSystemPictureBox.TabStop = false;
        // 
        // useCustomLabelsCheckBox
        // 
        useCustomLabelsCheckBox.Location = new System.Drawing.Point(16, 27);
        useCustomLabelsCheckBox.Name = StringTable.Get(-1394698090);
        useCustomLabelsCheckBox.Size = new System.Drawing.Size(312, 19);
        useCustomLabelsCheckBox.TabIndex = 98;
        useCustomLabelsCheckBox.Text = StringTable.Get(-1394818417);
        useCustomLabelsCheckBox.UseVisualStyleBackColor = true;
        // 
        // platformLabelYmaxLabel
        // 
        platformLabelYmaxLabel.AutoSize = true;
        platformLabelYmaxLabel.Location = new System.Drawing.Point(234, 55);
        platformLabelYmaxLabel.Name = StringTable.Get(-1394782398);
        platformLabelYmaxLabel.Size = new System.Drawing.Size(22, 15);
        platformLabelYmaxLabel.TabIndex = 94;
        platformLabelYmaxLabel.Text = StringTable.Get(-1394698125);
        // 
        // platformLabelYminLabel
        // 
        platformLabelYminLabel.AutoSize = true;
        platformLabelYminLabel.Location = new System.Drawing.Point(237, 121);
        platformLabelYminLabel.Name = StringTable.Get(-1394781420);
        platformLabelYminLabel.Size = new System.Drawing.Size(19, 15);
        platformLabelYminLabel.TabIndex = 93;
        platformLabelYminLabel.Text = StringTable.Get(-1394698118);
        // 
        // platformLabelXmaxLabel
        // 
        platformLabelXmaxLabel.AutoSize = true;
        platformLabelXmaxLabel.Location = new System.Drawing.Point(462, 89);
        platformLabelXmaxLabel.Name = StringTable.Get(-1394783056);
        platformLabelXmaxLabel.Size = new System.Drawing.Size(22, 15);
        platformLabelXmaxLabel.TabIndex = 92;
        platformLabelXmaxLabel.Text = StringTable.Get(-1394698143);
        // 
        // platformLabelXminLabel
        // 
        platformLabelXminLabel.AutoSize = true;
        platformLabelXminLabel.Location = new System.Drawing.Point(13, 92);
        platformLabelXminLabel.Name = StringTable.Get(-1394695532);
        platformLabelXminLabel.Size = new System.Drawing.Size(19, 15);
        platformLabelXminLabel.TabIndex = 87;
        platformLabelXminLabel.Text = StringTable.Get(-1394698136);
        // 
        // platformSectionGroup
        // 
        platformSectionGroup.Controls.Add(buildTableHighLabel);
        platformSectionGroup.Controls.Add(buildTableLowLabel);
        platformSectionGroup.Controls.Add(buildTableHighNumeric);
        platformSectionGroup.Controls.Add(buildTableHighUnitLabel);
        platformSectionGroup.Controls.Add(requiredMaterialNumeric);
        platformSectionGroup.Controls.Add(requiredMaterialUnitLabel);
        platformSectionGroup.Controls.Add(buildTableLowNumeric);
        platformSectionGroup.Controls.Add(buildTableLowUnitLabel);
        platformSectionGroup.Controls.Add(requiredMaterialLabel);
        platformSectionGroup.Location = new System.Drawing.Point(3, 3);
        platformSectionGroup.Name = StringTable.Get(-1394698145);
        platformSectionGroup.Size = new System.Drawing.Size(700, 138);
        platformSectionGroup.TabIndex = 0;
        platformSectionGroup.TabStop = false;
        platformSectionGroup.Text = StringTable.Get(-1394865774);
        // 
        // buildTableHighLabel
        // 
        buildTableHighLabel.AutoSize = true;
        buildTableHighLabel.Location = new System.Drawing.Point(13, 93);
        buildTableHighLabel.Name = StringTable.Get(-1394782582);
        buildTableHighLabel.Size = new System.Drawing.Size(75, 15);
        buildTableHighLabel.TabIndex = 94;
        buildTableHighLabel.Text = StringTable.Get(-1394860636);
        // 
        // buildTableLowLabel
        // 
        buildTableLowLabel.AutoSize = true;
        buildTableLowLabel.Location = new System.Drawing.Point(13, 67);
        buildTableLowLabel.Name = StringTable.Get(-1394782556);
        buildTableLowLabel.Size = new System.Drawing.Size(71, 15);
        buildTableLowLabel.TabIndex = 93;
        buildTableLowLabel.Text = StringTable.Get(-1394860653);
        // 
        // buildTableHighNumeric
        // 
        buildTableHighNumeric.DecimalPlaces = 4;
        buildTableHighNumeric.Location = new System.Drawing.Point(297, 91);
        buildTableHighNumeric.Maximum = new decimal(new int[] { 20000, 0, 0, 0 });
        buildTableHighNumeric.Minimum = new decimal(new int[] { 20000, 0, 0, int.MinValue });
        buildTableHighNumeric.Name = StringTable.Get(-1394698192);
        buildTableHighNumeric.Size = new System.Drawing.Size(75, 23);
        buildTableHighNumeric.TabIndex = 91;
        buildTableHighNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        // 
        // buildTableHighUnitLabel
        // 
        buildTableHighUnitLabel.AutoSize = true;
        buildTableHighUnitLabel.Location = new System.Drawing.Point(378, 95);
        buildTableHighUnitLabel.Name = StringTable.Get(-1394692772);
        buildTableHighUnitLabel.Size = new System.Drawing.Size(37, 15);
        buildTableHighUnitLabel.TabIndex = 92;
        buildTableHighUnitLabel.Text = StringTable.Get(-1394774970);
        // 
        // requiredMaterialNumeric
        // 
        requiredMaterialNumeric.Location = new System.Drawing.Point(297, 26);
        requiredMaterialNumeric.Maximum = new decimal(new int[] { 2000000, 0, 0, 0 });
        requiredMaterialNumeric.Name = StringTable.Get(-1394698219);
        requiredMaterialNumeric.Size = new System.Drawing.Size(75, 23);
        requiredMaterialNumeric.TabIndex = 89;
        requiredMaterialNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        // 
        // requiredMaterialUnitLabel
        // 
        requiredMaterialUnitLabel.AutoSize = true;
        requiredMaterialUnitLabel.Location = new System.Drawing.Point(378, 30);
        requiredMaterialUnitLabel.Name = StringTable.Get(-1394692758);
        requiredMaterialUnitLabel.Size = new System.Drawing.Size(29, 15);
        requiredMaterialUnitLabel.TabIndex = 90;
        requiredMaterialUnitLabel.Text = StringTable.Get(-1394697742);
        // 
        // buildTableLowNumeric
        // 
        buildTableLowNumeric.DecimalPlaces = 4;
        buildTableLowNumeric.Location = new System.Drawing.Point(297, 65);
        buildTableLowNumeric.Maximum = new decimal(new int[] { 20000, 0, 0, 0 });
        buildTableLowNumeric.Minimum = new decimal(new int[] { 20000, 0, 0, int.MinValue });
        buildTableLowNumeric.Name = StringTable.Get(-1394697753);
        buildTableLowNumeric.Size = new System.Drawing.Size(75, 23);
        buildTableLowNumeric.TabIndex = 86;
        buildTableLowNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        // 
        // buildTableLowUnitLabel
        // 
        buildTableLowUnitLabel.AutoSize = true;
        buildTableLowUnitLabel.Location = new System.Drawing.Point(378, 69);
        buildTableLowUnitLabel.Name = StringTable.Get(-1394785973);
        buildTableLowUnitLabel.Size = new System.Drawing.Size(37, 15);
        buildTableLowUnitLabel.TabIndex = 88;
        buildTableLowUnitLabel.Text = StringTable.Get(-1394774970);
        // 
        // supportProfilesTab
        // 
        supportProfilesTab.Controls.Add(supportProfileList);
        supportProfilesTab.Controls.Add(exportSupportProfileButton);
        supportProfilesTab.Controls.Add(importSupportProfileButton);
        supportProfilesTab.Controls.Add(copySupportProfileToOtherMachineButton);
        supportProfilesTab.Controls.Add(defaultSupportProfileButton);
        supportProfilesTab.Controls.Add(editSupportProfileButton);
        supportProfilesTab.Controls.Add(deleteSupportProfileButton);
        supportProfilesTab.Controls.Add(copySupportProfileButton);
        supportProfilesTab.Controls.Add(addSupportProfileButton);
        supportProfilesTab.Location = new System.Drawing.Point(4, 24);
        supportProfilesTab.Name = StringTable.Get(-1394791030);
        supportProfilesTab.Padding = new System.Windows.Forms.Padding(3);
        supportProfilesTab.Size = new System.Drawing.Size(706, 513);
        supportProfilesTab.TabIndex = 1;
        supportProfilesTab.Text = StringTable.Get(-1394841513);
        supportProfilesTab.UseVisualStyleBackColor = true;
        // 
        // supportProfileList
        // 
        supportProfileList.Location = new System.Drawing.Point(6, 37);
        supportProfileList.Name = StringTable.Get(-1394697768);
        supportProfileList.Size = new System.Drawing.Size(694, 472);
        supportProfileList.TabIndex = 35;
        supportProfileList.UseCompatibleStateImageBehavior = false;
        // 
        // printProfilesTab
        // 
        printProfilesTab.Controls.Add(printProfileList);
        printProfilesTab.Controls.Add(exportPrintProfileButton);
        printProfilesTab.Controls.Add(importPrintProfileButton);
        printProfilesTab.Controls.Add(copyPrintProfileToOtherMachineButton);
        printProfilesTab.Controls.Add(defaultPrintProfileButton);
        printProfilesTab.Controls.Add(editPrintProfileButton);
        printProfilesTab.Controls.Add(deletePrintProfileButton);
        printProfilesTab.Controls.Add(copyPrintProfileButton);
        printProfilesTab.Controls.Add(addPrintProfileButton);
        printProfilesTab.Location = new System.Drawing.Point(4, 24);
        printProfilesTab.Name = StringTable.Get(-1394776165);
        printProfilesTab.Padding = new System.Windows.Forms.Padding(3);
        printProfilesTab.Size = new System.Drawing.Size(706, 513);
        printProfilesTab.TabIndex = 0;
        printProfilesTab.Text = StringTable.Get(-1394866094);
        printProfilesTab.UseVisualStyleBackColor = true;
        // 
        // printProfileList
        // 
        printProfileList.Location = new System.Drawing.Point(6, 37);
        printProfileList.Name = StringTable.Get(-1394697799);
        printProfileList.Size = new System.Drawing.Size(694, 472);
        printProfileList.TabIndex = 36;
        printProfileList.UseCompatibleStateImageBehavior = false;
        // 
        // customCodeTab
        // 
        customCodeTab.AccessibleRole = System.Windows.Forms.AccessibleRole.Grip;
        customCodeTab.Controls.Add(customCodeGroup);
        customCodeTab.Controls.Add(customFileGroup);
        customCodeTab.Location = new System.Drawing.Point(4, 24);
        customCodeTab.Name = StringTable.Get(-1394697828);
        customCodeTab.Padding = new System.Windows.Forms.Padding(3);
        customCodeTab.Size = new System.Drawing.Size(706, 513);
        customCodeTab.TabIndex = 4;
        customCodeTab.Text = StringTable.Get(-1394862196);
        customCodeTab.UseVisualStyleBackColor = true;
        // 
        // customCodeGroup
        // 
        customCodeGroup.Controls.Add(customCodeEnabledCheckBox);
        customCodeGroup.Controls.Add(customCodeDescriptionLabel);
        customCodeGroup.Controls.Add(endCodeLabel);
        customCodeGroup.Controls.Add(startCodeLabel);
        customCodeGroup.Controls.Add(endCodeTextBox);
        customCodeGroup.Controls.Add(startCodeTextBox);
        customCodeGroup.Location = new System.Drawing.Point(6, 166);
        customCodeGroup.Name = StringTable.Get(-1394697872);
        customCodeGroup.Size = new System.Drawing.Size(694, 343);
        customCodeGroup.TabIndex = 1;
        customCodeGroup.TabStop = false;
        customCodeGroup.Text = StringTable.Get(-1394865698);
        // 
        // customCodeEnabledCheckBox
        // 
        customCodeEnabledCheckBox.AutoSize = true;
        customCodeEnabledCheckBox.Location = new System.Drawing.Point(7, 77);
        customCodeEnabledCheckBox.Name = StringTable.Get(-1394697901);
        customCodeEnabledCheckBox.Size = new System.Drawing.Size(194, 19);
        customCodeEnabledCheckBox.TabIndex = 18;
        customCodeEnabledCheckBox.Text = StringTable.Get(-1394842015);
        customCodeEnabledCheckBox.UseVisualStyleBackColor = true;
        // 
        // customCodeDescriptionLabel
        // 
        customCodeDescriptionLabel.Location = new System.Drawing.Point(12, 25);
        customCodeDescriptionLabel.Name = StringTable.Get(-1394697945);
        customCodeDescriptionLabel.Size = new System.Drawing.Size(596, 48);
        customCodeDescriptionLabel.TabIndex = 17;
        customCodeDescriptionLabel.Text = StringTable.Get(-1394842035);
        // 
        // endCodeLabel
        // 
        endCodeLabel.AutoSize = true;
        endCodeLabel.Location = new System.Drawing.Point(350, 99);
        endCodeLabel.Name = StringTable.Get(-1394697943);
        endCodeLabel.Size = new System.Drawing.Size(148, 15);
        endCodeLabel.TabIndex = 16;
        endCodeLabel.Text = StringTable.Get(-1394842621);
        // 
        // startCodeLabel
        // 
        startCodeLabel.AutoSize = true;
        startCodeLabel.Location = new System.Drawing.Point(6, 99);
        startCodeLabel.Name = StringTable.Get(-1394697957);
        startCodeLabel.Size = new System.Drawing.Size(149, 15);
        startCodeLabel.TabIndex = 15;
        startCodeLabel.Text = StringTable.Get(-1394842590);
        // 
        // endCodeTextBox
        // 
        endCodeTextBox.AcceptsReturn = true;
        endCodeTextBox.Location = new System.Drawing.Point(353, 118);
        endCodeTextBox.Multiline = true;
        endCodeTextBox.Name = StringTable.Get(-1394697971);
        endCodeTextBox.Size = new System.Drawing.Size(335, 214);
        endCodeTextBox.TabIndex = 14;
        // 
        // startCodeTextBox
        // 
        startCodeTextBox.Location = new System.Drawing.Point(9, 118);
        startCodeTextBox.Multiline = true;
        startCodeTextBox.Name = StringTable.Get(-1394702633);
        startCodeTextBox.Size = new System.Drawing.Size(338, 214);
        startCodeTextBox.TabIndex = 13;
        // 
        // customFileGroup
        // 
        customFileGroup.Controls.Add(customFilePathTextBox);
        customFileGroup.Controls.Add(customFileLeftButton);
        customFileGroup.Controls.Add(customFileMiddleButton);
        customFileGroup.Controls.Add(customFileRightButton);
        customFileGroup.Controls.Add(customFilePictureBox);
        customFileGroup.Controls.Add(useCustomFileCheckBox);
        customFileGroup.Location = new System.Drawing.Point(6, 6);
        customFileGroup.Name = StringTable.Get(-1394702671);
        customFileGroup.Size = new System.Drawing.Size(694, 154);
        customFileGroup.TabIndex = 0;
        customFileGroup.TabStop = false;
        customFileGroup.Text = StringTable.Get(-1394857593);
        // 
        // customFilePathTextBox
        // 
        customFilePathTextBox.Location = new System.Drawing.Point(9, 96);
        customFilePathTextBox.Name = StringTable.Get(-1394702678);
        customFilePathTextBox.Size = new System.Drawing.Size(679, 23);
        customFilePathTextBox.TabIndex = 152;
        // 
        // customFileLeftButton
        // 
        customFileLeftButton.Location = new System.Drawing.Point(7, 123);
        customFileLeftButton.Name = StringTable.Get(-1394702716);
        customFileLeftButton.Size = new System.Drawing.Size(170, 25);
        customFileLeftButton.TabIndex = 151;
        customFileLeftButton.Text = StringTable.Get(-1394836277);
        customFileLeftButton.UseVisualStyleBackColor = true;
        // 
        // customFileMiddleButton
        // 
        customFileMiddleButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
        customFileMiddleButton.Location = new System.Drawing.Point(183, 123);
        customFileMiddleButton.Name = StringTable.Get(-1394702726);
        customFileMiddleButton.Size = new System.Drawing.Size(250, 25);
        customFileMiddleButton.TabIndex = 150;
        customFileMiddleButton.Text = StringTable.Get(-1394863421);
        customFileMiddleButton.UseVisualStyleBackColor = true;
        // 
        // customFileRightButton
        // 
        customFileRightButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
        customFileRightButton.Location = new System.Drawing.Point(439, 123);
        customFileRightButton.Name = StringTable.Get(-1394702767);
        customFileRightButton.Size = new System.Drawing.Size(249, 25);
        customFileRightButton.TabIndex = 149;
        customFileRightButton.Text = StringTable.Get(-1394863595);
        customFileRightButton.UseVisualStyleBackColor = true;
        // 
        // customFilePictureBox
        // 
        customFilePictureBox.BackColor = System.Drawing.Color.White;
        customFilePictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        customFilePictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
        customFilePictureBox.Location = new System.Drawing.Point(581, 10);
        customFilePictureBox.Name = StringTable.Get(-1394702799);
        customFilePictureBox.Size = new System.Drawing.Size(107, 73);
        customFilePictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
        customFilePictureBox.TabIndex = 88;
        customFilePictureBox.TabStop = false;
        // 
        // useCustomFileCheckBox
        // 
        useCustomFileCheckBox.Location = new System.Drawing.Point(13, 23);
        useCustomFileCheckBox.Name = StringTable.Get(-1394702832);
        useCustomFileCheckBox.Size = new System.Drawing.Size(503, 25);
        useCustomFileCheckBox.TabIndex = 87;
        useCustomFileCheckBox.Text = StringTable.Get(-1394812938);
        useCustomFileCheckBox.UseVisualStyleBackColor = true;
        // 
        // outputTab
        // 
        outputTab.Controls.Add(outputOffsetGroup);
        outputTab.Controls.Add(outputPreviewGroup);
        outputTab.Controls.Add(layerGroup);
        outputTab.Controls.Add(outputFormatGroup);
        outputTab.Location = new System.Drawing.Point(4, 24);
        outputTab.Name = StringTable.Get(-1394702349);
        outputTab.Padding = new System.Windows.Forms.Padding(3);
        outputTab.Size = new System.Drawing.Size(706, 513);
        outputTab.TabIndex = 8;
        outputTab.Text = StringTable.Get(-1394859667);
        outputTab.UseVisualStyleBackColor = true;
        // 
        // outputOffsetGroup
        // 
        outputOffsetGroup.Controls.Add(outputOffsetCheckBox);
        outputOffsetGroup.Controls.Add(outputOffsetNumeric);
        outputOffsetGroup.Controls.Add(outputOffsetLabel);
        outputOffsetGroup.Controls.Add(outputOffsetUnitLabel);
        outputOffsetGroup.Location = new System.Drawing.Point(6, 65);
        outputOffsetGroup.Name = StringTable.Get(-1394702365);
        outputOffsetGroup.Size = new System.Drawing.Size(685, 74);
        outputOffsetGroup.TabIndex = 145;
        outputOffsetGroup.TabStop = false;
        outputOffsetGroup.Text = StringTable.Get(-1394812186);
        // 
        // outputOffsetCheckBox
        // 
        outputOffsetCheckBox.AutoSize = true;
        outputOffsetCheckBox.Location = new System.Drawing.Point(15, 51);
        outputOffsetCheckBox.Name = StringTable.Get(-1394702394);
        outputOffsetCheckBox.Size = new System.Drawing.Size(129, 19);
        outputOffsetCheckBox.TabIndex = 125;
        outputOffsetCheckBox.Text = StringTable.Get(-1394867981);
        outputOffsetCheckBox.UseVisualStyleBackColor = true;
        // 
        // outputOffsetNumeric
        // 
        outputOffsetNumeric.DecimalPlaces = 4;
        outputOffsetNumeric.Location = new System.Drawing.Point(317, 22);
        outputOffsetNumeric.Maximum = new decimal(new int[] { 2000000, 0, 0, 0 });
        outputOffsetNumeric.Name = StringTable.Get(-1394702432);
        outputOffsetNumeric.Size = new System.Drawing.Size(91, 23);
        outputOffsetNumeric.TabIndex = 123;
        outputOffsetNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        // 
        // outputOffsetLabel
        // 
        outputOffsetLabel.AutoSize = true;
        outputOffsetLabel.Location = new System.Drawing.Point(12, 24);
        outputOffsetLabel.Name = StringTable.Get(-1394782354);
        outputOffsetLabel.Size = new System.Drawing.Size(69, 15);
        outputOffsetLabel.TabIndex = 122;
        outputOffsetLabel.Text = StringTable.Get(-1394856200);
        // 
        // outputOffsetUnitLabel
        // 
        outputOffsetUnitLabel.AutoSize = true;
        outputOffsetUnitLabel.Location = new System.Drawing.Point(419, 24);
        outputOffsetUnitLabel.Name = StringTable.Get(-1394782801);
        outputOffsetUnitLabel.Size = new System.Drawing.Size(37, 15);
        outputOffsetUnitLabel.TabIndex = 124;
        outputOffsetUnitLabel.Text = StringTable.Get(-1394774970);
        // 
        // outputPreviewGroup
        // 
        outputPreviewGroup.Location = new System.Drawing.Point(6, 264);
        outputPreviewGroup.Name = StringTable.Get(-1394702453);
        outputPreviewGroup.Size = new System.Drawing.Size(685, 245);
        outputPreviewGroup.TabIndex = 144;
        outputPreviewGroup.TabStop = false;
        outputPreviewGroup.Text = StringTable.Get(-1394804160);
        // 
        // layerGroup
        // 
        layerGroup.Controls.Add(layerRepeatUnitLabel);
        layerGroup.Controls.Add(layerRepeatNumeric);
        layerGroup.Controls.Add(layerRepeatLabel);
        layerGroup.Controls.Add(layerHeightNumeric);
        layerGroup.Controls.Add(layerHeightUnitLabel);
        layerGroup.Controls.Add(layerHeightLabel);
        layerGroup.Controls.Add(layerCountUnitLabel);
        layerGroup.Controls.Add(layerCountNumeric);
        layerGroup.Controls.Add(layerCountLabel);
        layerGroup.Location = new System.Drawing.Point(6, 145);
        layerGroup.Name = StringTable.Get(-1394702482);
        layerGroup.Size = new System.Drawing.Size(685, 113);
        layerGroup.TabIndex = 143;
        layerGroup.TabStop = false;
        layerGroup.Text = StringTable.Get(-1394846586);
        // 
        // layerRepeatUnitLabel
        // 
        layerRepeatUnitLabel.AutoSize = true;
        layerRepeatUnitLabel.Location = new System.Drawing.Point(419, 74);
        layerRepeatUnitLabel.Name = StringTable.Get(-1394692585);
        layerRepeatUnitLabel.Size = new System.Drawing.Size(20, 15);
        layerRepeatUnitLabel.TabIndex = 131;
        layerRepeatUnitLabel.Text = StringTable.Get(-1394774566);
        // 
        // layerRepeatNumeric
        // 
        layerRepeatNumeric.Location = new System.Drawing.Point(317, 72);
        layerRepeatNumeric.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
        layerRepeatNumeric.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        layerRepeatNumeric.Name = StringTable.Get(-1394702524);
        layerRepeatNumeric.Size = new System.Drawing.Size(91, 23);
        layerRepeatNumeric.TabIndex = 130;
        layerRepeatNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        layerRepeatNumeric.Value = new decimal(new int[] { 1, 0, 0, 0 });
        // 
        // layerRepeatLabel
        // 
        layerRepeatLabel.AutoSize = true;
        layerRepeatLabel.Location = new System.Drawing.Point(12, 74);
        layerRepeatLabel.Name = StringTable.Get(-1394692571);
        layerRepeatLabel.Size = new System.Drawing.Size(107, 15);
        layerRepeatLabel.TabIndex = 129;
        layerRepeatLabel.Text = StringTable.Get(-1394846547);
        // 
        // layerHeightNumeric
        // 
        layerHeightNumeric.DecimalPlaces = 4;
        layerHeightNumeric.Location = new System.Drawing.Point(317, 47);
        layerHeightNumeric.Maximum = new decimal(new int[] { 2000000, 0, 0, 0 });
        layerHeightNumeric.Name = StringTable.Get(-1394702559);
        layerHeightNumeric.Size = new System.Drawing.Size(91, 23);
        layerHeightNumeric.TabIndex = 127;
        layerHeightNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        // 
        // layerHeightUnitLabel
        // 
        layerHeightUnitLabel.AutoSize = true;
        layerHeightUnitLabel.Location = new System.Drawing.Point(419, 49);
        layerHeightUnitLabel.Name = StringTable.Get(-1394782751);
        layerHeightUnitLabel.Size = new System.Drawing.Size(37, 15);
        layerHeightUnitLabel.TabIndex = 128;
        layerHeightUnitLabel.Text = StringTable.Get(-1394774970);
        // 
        // layerHeightLabel
        // 
        layerHeightLabel.AutoSize = true;
        layerHeightLabel.Location = new System.Drawing.Point(12, 49);
        layerHeightLabel.Name = StringTable.Get(-1394782721);
        layerHeightLabel.Size = new System.Drawing.Size(71, 15);
        layerHeightLabel.TabIndex = 126;
        layerHeightLabel.Text = StringTable.Get(-1394846583);
        // 
        // layerCountUnitLabel
        // 
        layerCountUnitLabel.AutoSize = true;
        layerCountUnitLabel.Location = new System.Drawing.Point(418, 24);
        layerCountUnitLabel.Name = StringTable.Get(-1394782787);
        layerCountUnitLabel.Size = new System.Drawing.Size(20, 15);
        layerCountUnitLabel.TabIndex = 125;
        layerCountUnitLabel.Text = StringTable.Get(-1394774566);
        // 
        // layerCountNumeric
        // 
        layerCountNumeric.Location = new System.Drawing.Point(316, 22);
        layerCountNumeric.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        layerCountNumeric.Name = StringTable.Get(-1394702579);
        layerCountNumeric.Size = new System.Drawing.Size(91, 23);
        layerCountNumeric.TabIndex = 124;
        layerCountNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        layerCountNumeric.Value = new decimal(new int[] { 1, 0, 0, 0 });
        // 
        // layerCountLabel
        // 
        layerCountLabel.AutoSize = true;
        layerCountLabel.Location = new System.Drawing.Point(11, 24);
        layerCountLabel.Name = StringTable.Get(-1394782384);
        layerCountLabel.Size = new System.Drawing.Size(72, 15);
        layerCountLabel.TabIndex = 120;
        layerCountLabel.Text = StringTable.Get(-1394846530);
        // 
        // outputFormatGroup
        // 
        outputFormatGroup.Controls.Add(outputFormatLabel);
        outputFormatGroup.Controls.Add(outputFormatComboBox);
        outputFormatGroup.Location = new System.Drawing.Point(6, 6);
        outputFormatGroup.Name = StringTable.Get(-1394703125);
        outputFormatGroup.Size = new System.Drawing.Size(685, 53);
        outputFormatGroup.TabIndex = 142;
        outputFormatGroup.TabStop = false;
        outputFormatGroup.Text = StringTable.Get(-1394859667);
        // 
        // outputFormatLabel
        // 
        outputFormatLabel.AutoSize = true;
        outputFormatLabel.Location = new System.Drawing.Point(11, 22);
        outputFormatLabel.Name = StringTable.Get(-1394782863);
        outputFormatLabel.Size = new System.Drawing.Size(60, 15);
        outputFormatLabel.TabIndex = 120;
        outputFormatLabel.Text = StringTable.Get(-1394859739);
        // 
        // outputFormatComboBox
        // 
        outputFormatComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        outputFormatComboBox.FormattingEnabled = true;
        outputFormatComboBox.Location = new System.Drawing.Point(316, 19);
        outputFormatComboBox.Name = StringTable.Get(-1394703166);
        outputFormatComboBox.Size = new System.Drawing.Size(132, 23);
        outputFormatComboBox.TabIndex = 119;
        // 
        // deviceTab
        // 
        deviceTab.Controls.Add(deviceItemsGroup);
        deviceTab.Controls.Add(deviceGroup);
        deviceTab.Controls.Add(deviceExtraGroup);
        deviceTab.Controls.Add(deviceFileGroup);
        deviceTab.Location = new System.Drawing.Point(4, 24);
        deviceTab.Name = StringTable.Get(-1394703175);
        deviceTab.Padding = new System.Windows.Forms.Padding(3);
        deviceTab.Size = new System.Drawing.Size(706, 513);
        deviceTab.TabIndex = 2;
        deviceTab.Text = StringTable.Get(-1394842741);
        deviceTab.UseVisualStyleBackColor = true;
        // 
        // deviceItemsGroup
        // 
        deviceItemsGroup.Controls.Add(deviceItemList);
        deviceItemsGroup.Controls.Add(editDeviceItemButton);
        deviceItemsGroup.Controls.Add(deleteDeviceItemButton);
        deviceItemsGroup.Controls.Add(copyDeviceItemButton);
        deviceItemsGroup.Controls.Add(addDeviceItemButton);
        deviceItemsGroup.Location = new System.Drawing.Point(9, 256);
        deviceItemsGroup.Name = StringTable.Get(-1394703211);
        deviceItemsGroup.Size = new System.Drawing.Size(685, 159);
        deviceItemsGroup.TabIndex = 142;
        deviceItemsGroup.TabStop = false;
        deviceItemsGroup.Text = StringTable.Get(-1394867298);
        // 
        // deviceItemList
        // 
        deviceItemList.Location = new System.Drawing.Point(6, 43);
        deviceItemList.Name = StringTable.Get(-1394703243);
        deviceItemList.Size = new System.Drawing.Size(673, 110);
        deviceItemList.TabIndex = 37;
        deviceItemList.UseCompatibleStateImageBehavior = false;
        // 
        // deviceGroup
        // 
        deviceGroup.Controls.Add(deviceSecondValueInfoPictureBox);
        deviceGroup.Controls.Add(deviceFirstValueInfoPictureBox);
        deviceGroup.Controls.Add(deviceSecondUnitLabel);
        deviceGroup.Controls.Add(deviceSecondValueTextBox);
        deviceGroup.Controls.Add(deviceSecondValueLabel);
        deviceGroup.Controls.Add(devicePictureBox);
        deviceGroup.Controls.Add(deviceSecondOptionCheckBox);
        deviceGroup.Controls.Add(deviceFirstOptionCheckBox);
        deviceGroup.Controls.Add(deviceTypeLabel);
        deviceGroup.Controls.Add(deviceTypeComboBox);
        deviceGroup.Controls.Add(deviceFirstValueTextBox);
        deviceGroup.Controls.Add(deviceFirstUnitLabel);
        deviceGroup.Controls.Add(deviceFirstValueLabel);
        deviceGroup.Location = new System.Drawing.Point(9, 6);
        deviceGroup.Name = StringTable.Get(-1394703277);
        deviceGroup.Size = new System.Drawing.Size(685, 176);
        deviceGroup.TabIndex = 141;
        deviceGroup.TabStop = false;
        deviceGroup.Text = StringTable.Get(-1394703288);
        // 
        // deviceSecondValueInfoPictureBox
        // 
        deviceSecondValueInfoPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
        deviceSecondValueInfoPictureBox.Location = new System.Drawing.Point(215, 78);
        deviceSecondValueInfoPictureBox.Name = StringTable.Get(-1394703322);
        deviceSecondValueInfoPictureBox.Size = new System.Drawing.Size(16, 16);
        deviceSecondValueInfoPictureBox.TabIndex = 128;
        deviceSecondValueInfoPictureBox.TabStop = false;
        // 
        // deviceFirstValueInfoPictureBox
        // 
        deviceFirstValueInfoPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
        deviceFirstValueInfoPictureBox.Location = new System.Drawing.Point(215, 52);
        deviceFirstValueInfoPictureBox.Name = StringTable.Get(-1394703335);
        deviceFirstValueInfoPictureBox.Size = new System.Drawing.Size(16, 16);
        deviceFirstValueInfoPictureBox.TabIndex = 127;
        deviceFirstValueInfoPictureBox.TabStop = false;
        // 
        // deviceSecondUnitLabel
        // 
        deviceSecondUnitLabel.AutoSize = true;
        deviceSecondUnitLabel.Location = new System.Drawing.Point(413, 81);
        deviceSecondUnitLabel.Name = StringTable.Get(-1394702853);
        deviceSecondUnitLabel.Size = new System.Drawing.Size(31, 15);
        deviceSecondUnitLabel.TabIndex = 126;
        deviceSecondUnitLabel.Text = StringTable.Get(-1394808924);
        // 
        // deviceSecondValueLabel
        // 
        deviceSecondValueLabel.AutoSize = true;
        deviceSecondValueLabel.Location = new System.Drawing.Point(11, 78);
        deviceSecondValueLabel.Name = StringTable.Get(-1394785524);
        deviceSecondValueLabel.Size = new System.Drawing.Size(115, 15);
        deviceSecondValueLabel.TabIndex = 125;
        deviceSecondValueLabel.Text = StringTable.Get(-1394866041);
        // 
        // devicePictureBox
        // 
        devicePictureBox.BackColor = System.Drawing.Color.White;
        devicePictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        devicePictureBox.Location = new System.Drawing.Point(490, 19);
        devicePictureBox.Name = StringTable.Get(-1394702882);
        devicePictureBox.Size = new System.Drawing.Size(189, 133);
        devicePictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
        devicePictureBox.TabIndex = 123;
        devicePictureBox.TabStop = false;
        // 
        // deviceSecondOptionCheckBox
        // 
        deviceSecondOptionCheckBox.Location = new System.Drawing.Point(238, 137);
        deviceSecondOptionCheckBox.Name = StringTable.Get(-1394702926);
        deviceSecondOptionCheckBox.Size = new System.Drawing.Size(217, 15);
        deviceSecondOptionCheckBox.TabIndex = 122;
        deviceSecondOptionCheckBox.Text = StringTable.Get(-1394851998);
        deviceSecondOptionCheckBox.UseVisualStyleBackColor = true;
        // 
        // deviceFirstOptionCheckBox
        // 
        deviceFirstOptionCheckBox.Location = new System.Drawing.Point(238, 114);
        deviceFirstOptionCheckBox.Name = StringTable.Get(-1394702930);
        deviceFirstOptionCheckBox.Size = new System.Drawing.Size(217, 17);
        deviceFirstOptionCheckBox.TabIndex = 121;
        deviceFirstOptionCheckBox.Text = StringTable.Get(-1394851959);
        deviceFirstOptionCheckBox.UseVisualStyleBackColor = true;
        // 
        // deviceTypeLabel
        // 
        deviceTypeLabel.AutoSize = true;
        deviceTypeLabel.Location = new System.Drawing.Point(11, 22);
        deviceTypeLabel.Name = StringTable.Get(-1394786252);
        deviceTypeLabel.Size = new System.Drawing.Size(97, 15);
        deviceTypeLabel.TabIndex = 120;
        deviceTypeLabel.Text = StringTable.Get(-1394856468);
        // 
        // deviceTypeComboBox
        // 
        deviceTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        deviceTypeComboBox.FormattingEnabled = true;
        deviceTypeComboBox.Location = new System.Drawing.Point(238, 19);
        deviceTypeComboBox.Name = StringTable.Get(-1394702950);
        deviceTypeComboBox.Size = new System.Drawing.Size(169, 23);
        deviceTypeComboBox.TabIndex = 119;
        // 
        // deviceFirstUnitLabel
        // 
        deviceFirstUnitLabel.AutoSize = true;
        deviceFirstUnitLabel.Location = new System.Drawing.Point(413, 53);
        deviceFirstUnitLabel.Name = StringTable.Get(-1394702992);
        deviceFirstUnitLabel.Size = new System.Drawing.Size(31, 15);
        deviceFirstUnitLabel.TabIndex = 117;
        deviceFirstUnitLabel.Text = StringTable.Get(-1394808924);
        // 
        // deviceFirstValueLabel
        // 
        deviceFirstValueLabel.AutoSize = true;
        deviceFirstValueLabel.Location = new System.Drawing.Point(11, 50);
        deviceFirstValueLabel.Name = StringTable.Get(-1394703022);
        deviceFirstValueLabel.Size = new System.Drawing.Size(115, 15);
        deviceFirstValueLabel.TabIndex = 116;
        deviceFirstValueLabel.Text = StringTable.Get(-1394842316);
        // 
        // deviceExtraGroup
        // 
        deviceExtraGroup.Controls.Add(deviceExtraLabel);
        deviceExtraGroup.Controls.Add(deviceExtraTextBox);
        deviceExtraGroup.Controls.Add(deviceExtraSecondCheckBox);
        deviceExtraGroup.Controls.Add(deviceExtraFirstCheckBox);
        deviceExtraGroup.Location = new System.Drawing.Point(10, 421);
        deviceExtraGroup.Name = StringTable.Get(-1394703031);
        deviceExtraGroup.Size = new System.Drawing.Size(684, 78);
        deviceExtraGroup.TabIndex = 140;
        deviceExtraGroup.TabStop = false;
        deviceExtraGroup.Text = StringTable.Get(-1394868110);
        // 
        // deviceExtraLabel
        // 
        deviceExtraLabel.AutoSize = true;
        deviceExtraLabel.Location = new System.Drawing.Point(484, 27);
        deviceExtraLabel.Name = StringTable.Get(-1394703072);
        deviceExtraLabel.Size = new System.Drawing.Size(75, 15);
        deviceExtraLabel.TabIndex = 125;
        deviceExtraLabel.Text = StringTable.Get(-1394849906);
        // 
        // deviceExtraTextBox
        // 
        deviceExtraTextBox.Location = new System.Drawing.Point(487, 46);
        deviceExtraTextBox.Name = StringTable.Get(-1394703080);
        deviceExtraTextBox.Size = new System.Drawing.Size(183, 23);
        deviceExtraTextBox.TabIndex = 124;
        // 
        // deviceExtraSecondCheckBox
        // 
        deviceExtraSecondCheckBox.Location = new System.Drawing.Point(14, 49);
        deviceExtraSecondCheckBox.Name = StringTable.Get(-1394703618);
        deviceExtraSecondCheckBox.Size = new System.Drawing.Size(239, 17);
        deviceExtraSecondCheckBox.TabIndex = 123;
        deviceExtraSecondCheckBox.Text = StringTable.Get(-1394819013);
        deviceExtraSecondCheckBox.UseVisualStyleBackColor = true;
        // 
        // deviceExtraFirstCheckBox
        // 
        deviceExtraFirstCheckBox.Location = new System.Drawing.Point(14, 26);
        deviceExtraFirstCheckBox.Name = StringTable.Get(-1394703664);
        deviceExtraFirstCheckBox.Size = new System.Drawing.Size(144, 17);
        deviceExtraFirstCheckBox.TabIndex = 122;
        deviceExtraFirstCheckBox.Text = StringTable.Get(-1394849925);
        deviceExtraFirstCheckBox.UseVisualStyleBackColor = true;
        // 
        // deviceFileGroup
        // 
        deviceFileGroup.Controls.Add(deviceFileLabel);
        deviceFileGroup.Controls.Add(deviceFileButton);
        deviceFileGroup.Controls.Add(deviceFileCheckBox);
        deviceFileGroup.Location = new System.Drawing.Point(10, 184);
        deviceFileGroup.Name = StringTable.Get(-1394703693);
        deviceFileGroup.Size = new System.Drawing.Size(684, 71);
        deviceFileGroup.TabIndex = 139;
        deviceFileGroup.TabStop = false;
        deviceFileGroup.Text = StringTable.Get(-1394853158);
        // 
        // deviceFileLabel
        // 
        deviceFileLabel.AutoSize = true;
        deviceFileLabel.Location = new System.Drawing.Point(14, 23);
        deviceFileLabel.Name = StringTable.Get(-1394703702);
        deviceFileLabel.Size = new System.Drawing.Size(81, 15);
        deviceFileLabel.TabIndex = 151;
        deviceFileLabel.Text = StringTable.Get(-1394703743);
        // 
        // deviceFileButton
        // 
        deviceFileButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
        deviceFileButton.Location = new System.Drawing.Point(489, 17);
        deviceFileButton.Name = StringTable.Get(-1394775476);
        deviceFileButton.Size = new System.Drawing.Size(189, 25);
        deviceFileButton.TabIndex = 150;
        deviceFileButton.Text = StringTable.Get(-1394816783);
        deviceFileButton.UseVisualStyleBackColor = true;
        // 
        // deviceFileCheckBox
        // 
        deviceFileCheckBox.AutoSize = true;
        deviceFileCheckBox.Location = new System.Drawing.Point(17, 44);
        deviceFileCheckBox.Name = StringTable.Get(-1394703747);
        deviceFileCheckBox.Size = new System.Drawing.Size(192, 19);
        deviceFileCheckBox.TabIndex = 138;
        deviceFileCheckBox.Text = StringTable.Get(-1394854688);
        deviceFileCheckBox.UseVisualStyleBackColor = true;
        // 
        // connectionTab
        // 
        connectionTab.Controls.Add(intervalGroup);
        connectionTab.Controls.Add(credentialsGroup);
        connectionTab.Controls.Add(accountGroup);
        connectionTab.Controls.Add(folderGroup);
        connectionTab.Controls.Add(serverGroup);
        connectionTab.Location = new System.Drawing.Point(4, 24);
        connectionTab.Name = StringTable.Get(-1394703780);
        connectionTab.Size = new System.Drawing.Size(706, 513);
        connectionTab.TabIndex = 5;
        connectionTab.Text = StringTable.Get(-1394845645);
        connectionTab.UseVisualStyleBackColor = true;
        // 
        // intervalGroup
        // 
        intervalGroup.Controls.Add(intervalSecondNumeric);
        intervalGroup.Controls.Add(intervalFirstNumeric);
        intervalGroup.Controls.Add(intervalSecondLabel);
        intervalGroup.Controls.Add(intervalIconPictureBox);
        intervalGroup.Controls.Add(intervalFirstLabel);
        intervalGroup.Controls.Add(intervalEnabledCheckBox);
        intervalGroup.Location = new System.Drawing.Point(10, 437);
        intervalGroup.Name = StringTable.Get(-1394703798);
        intervalGroup.Size = new System.Drawing.Size(693, 73);
        intervalGroup.TabIndex = 171;
        intervalGroup.TabStop = false;
        intervalGroup.Text = StringTable.Get(-1394847339);
        // 
        // intervalSecondNumeric
        // 
        intervalSecondNumeric.Location = new System.Drawing.Point(579, 35);
        intervalSecondNumeric.Maximum = new decimal(new int[] { 60000, 0, 0, 0 });
        intervalSecondNumeric.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        intervalSecondNumeric.Name = StringTable.Get(-1394703839);
        intervalSecondNumeric.Size = new System.Drawing.Size(108, 23);
        intervalSecondNumeric.TabIndex = 147;
        intervalSecondNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        intervalSecondNumeric.Value = new decimal(new int[] { 1, 0, 0, 0 });
        // 
        // intervalFirstNumeric
        // 
        intervalFirstNumeric.Location = new System.Drawing.Point(231, 35);
        intervalFirstNumeric.Maximum = new decimal(new int[] { 60000, 0, 0, 0 });
        intervalFirstNumeric.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        intervalFirstNumeric.Name = StringTable.Get(-1394703872);
        intervalFirstNumeric.Size = new System.Drawing.Size(108, 23);
        intervalFirstNumeric.TabIndex = 146;
        intervalFirstNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        intervalFirstNumeric.Value = new decimal(new int[] { 1, 0, 0, 0 });
        // 
        // intervalSecondLabel
        // 
        intervalSecondLabel.AutoSize = true;
        intervalSecondLabel.Location = new System.Drawing.Point(376, 37);
        intervalSecondLabel.Name = StringTable.Get(-1394781351);
        intervalSecondLabel.Size = new System.Drawing.Size(86, 15);
        intervalSecondLabel.TabIndex = 145;
        intervalSecondLabel.Text = StringTable.Get(-1394847393);
        // 
        // intervalIconPictureBox
        // 
        intervalIconPictureBox.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.Get(-1394703377))));
        intervalIconPictureBox.Location = new System.Drawing.Point(9, 20);
        intervalIconPictureBox.Name = StringTable.Get(-1394703409);
        intervalIconPictureBox.Size = new System.Drawing.Size(16, 16);
        intervalIconPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        intervalIconPictureBox.TabIndex = 144;
        intervalIconPictureBox.TabStop = false;
        // 
        // intervalFirstLabel
        // 
        intervalFirstLabel.AutoSize = true;
        intervalFirstLabel.Location = new System.Drawing.Point(5, 42);
        intervalFirstLabel.Name = StringTable.Get(-1394703451);
        intervalFirstLabel.Size = new System.Drawing.Size(91, 15);
        intervalFirstLabel.TabIndex = 143;
        intervalFirstLabel.Text = StringTable.Get(-1394847389);
        // 
        // intervalEnabledCheckBox
        // 
        intervalEnabledCheckBox.AutoSize = true;
        intervalEnabledCheckBox.Location = new System.Drawing.Point(38, 21);
        intervalEnabledCheckBox.Name = StringTable.Get(-1394703460);
        intervalEnabledCheckBox.Size = new System.Drawing.Size(111, 19);
        intervalEnabledCheckBox.TabIndex = 141;
        intervalEnabledCheckBox.Text = StringTable.Get(-1394843376);
        intervalEnabledCheckBox.UseVisualStyleBackColor = true;
        // 
        // credentialsGroup
        // 
        credentialsGroup.Controls.Add(credentialsIconPictureBox);
        credentialsGroup.Controls.Add(credentialsSecondLabel);
        credentialsGroup.Controls.Add(credentialsThirdTextBox);
        credentialsGroup.Controls.Add(credentialsSecondTextBox);
        credentialsGroup.Controls.Add(credentialsThirdLabel);
        credentialsGroup.Controls.Add(credentialsFirstLabel);
        credentialsGroup.Controls.Add(credentialsFirstTextBox);
        credentialsGroup.Controls.Add(credentialsEnabledCheckBox);
        credentialsGroup.Location = new System.Drawing.Point(10, 308);
        credentialsGroup.Name = StringTable.Get(-1394703495);
        credentialsGroup.Size = new System.Drawing.Size(693, 119);
        credentialsGroup.TabIndex = 170;
        credentialsGroup.TabStop = false;
        credentialsGroup.Text = StringTable.Get(-1394858996);
        // 
        // credentialsIconPictureBox
        // 
        credentialsIconPictureBox.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.Get(-1394703521))));
        credentialsIconPictureBox.Location = new System.Drawing.Point(11, 22);
        credentialsIconPictureBox.Name = StringTable.Get(-1394703554);
        credentialsIconPictureBox.Size = new System.Drawing.Size(16, 16);
        credentialsIconPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        credentialsIconPictureBox.TabIndex = 149;
        credentialsIconPictureBox.TabStop = false;
        // 
        // credentialsFirstLabel
        // 
        credentialsFirstLabel.AutoSize = true;
        credentialsFirstLabel.Location = new System.Drawing.Point(10, 43);
        credentialsFirstLabel.Name = StringTable.Get(-1394786140);
        credentialsFirstLabel.Size = new System.Drawing.Size(167, 15);
        credentialsFirstLabel.TabIndex = 143;
        credentialsFirstLabel.Text = StringTable.Get(-1394858592);
        // 
        // credentialsFirstTextBox
        // 
        credentialsFirstTextBox.Location = new System.Drawing.Point(231, 40);
        credentialsFirstTextBox.Name = StringTable.Get(-1394703597);
        credentialsFirstTextBox.Size = new System.Drawing.Size(456, 23);
        credentialsFirstTextBox.TabIndex = 142;
        // 
        // accountGroup
        // 
        accountGroup.Controls.Add(accountInfoPictureBox);
        accountGroup.Controls.Add(accountButton);
        accountGroup.Controls.Add(accountIconPictureBox);
        accountGroup.Controls.Add(accountTitleLabel);
        accountGroup.Controls.Add(accountTypeLabel);
        accountGroup.Controls.Add(accountTypeComboBox);
        accountGroup.Controls.Add(accountNameLabel);
        accountGroup.Controls.Add(accountNameTextBox);
        accountGroup.Location = new System.Drawing.Point(10, 133);
        accountGroup.Name = StringTable.Get(-1394703608);
        accountGroup.Size = new System.Drawing.Size(693, 89);
        accountGroup.TabIndex = 169;
        accountGroup.TabStop = false;
        accountGroup.Text = StringTable.Get(-1394839701);
        // 
        // accountInfoPictureBox
        // 
        accountInfoPictureBox.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.Get(-1394704159))));
        accountInfoPictureBox.Location = new System.Drawing.Point(209, 36);
        accountInfoPictureBox.Name = StringTable.Get(-1394704179);
        accountInfoPictureBox.Size = new System.Drawing.Size(16, 16);
        accountInfoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        accountInfoPictureBox.TabIndex = 151;
        accountInfoPictureBox.TabStop = false;
        // 
        // accountButton
        // 
        accountButton.Location = new System.Drawing.Point(612, 34);
        accountButton.Name = StringTable.Get(-1394704209);
        accountButton.Size = new System.Drawing.Size(75, 23);
        accountButton.TabIndex = 150;
        accountButton.Text = StringTable.Get(-1394835804);
        accountButton.UseVisualStyleBackColor = true;
        // 
        // accountIconPictureBox
        // 
        accountIconPictureBox.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.Get(-1394704254))));
        accountIconPictureBox.Location = new System.Drawing.Point(11, 18);
        accountIconPictureBox.Name = StringTable.Get(-1394704288);
        accountIconPictureBox.Size = new System.Drawing.Size(16, 16);
        accountIconPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        accountIconPictureBox.TabIndex = 149;
        accountIconPictureBox.TabStop = false;
        // 
        // accountTitleLabel
        // 
        accountTitleLabel.AutoSize = true;
        accountTitleLabel.Location = new System.Drawing.Point(35, 20);
        accountTitleLabel.Name = StringTable.Get(-1394695308);
        accountTitleLabel.Size = new System.Drawing.Size(67, 15);
        accountTitleLabel.TabIndex = 148;
        accountTitleLabel.Text = StringTable.Get(-1394839746);
        // 
        // accountTypeLabel
        // 
        accountTypeLabel.AutoSize = true;
        accountTypeLabel.Location = new System.Drawing.Point(10, 65);
        accountTypeLabel.Name = StringTable.Get(-1394692403);
        accountTypeLabel.Size = new System.Drawing.Size(64, 15);
        accountTypeLabel.TabIndex = 147;
        accountTypeLabel.Text = StringTable.Get(-1394836760);
        // 
        // accountTypeComboBox
        // 
        accountTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        accountTypeComboBox.FormattingEnabled = true;
        accountTypeComboBox.Location = new System.Drawing.Point(231, 61);
        accountTypeComboBox.Name = StringTable.Get(-1394704316);
        accountTypeComboBox.Size = new System.Drawing.Size(98, 23);
        accountTypeComboBox.TabIndex = 146;
        // 
        // accountNameLabel
        // 
        accountNameLabel.AutoSize = true;
        accountNameLabel.Location = new System.Drawing.Point(10, 39);
        accountNameLabel.Name = StringTable.Get(-1394786295);
        accountNameLabel.Size = new System.Drawing.Size(66, 15);
        accountNameLabel.TabIndex = 145;
        accountNameLabel.Text = StringTable.Get(-1394839799);
        // 
        // accountNameTextBox
        // 
        accountNameTextBox.Location = new System.Drawing.Point(231, 35);
        accountNameTextBox.Name = StringTable.Get(-1394704326);
        accountNameTextBox.Size = new System.Drawing.Size(375, 23);
        accountNameTextBox.TabIndex = 144;
        // 
        // folderGroup
        // 
        folderGroup.Controls.Add(folderIconPictureBox);
        folderGroup.Controls.Add(folderPathLabel);
        folderGroup.Controls.Add(folderPathTextBox);
        folderGroup.Controls.Add(folderEnabledCheckBox);
        folderGroup.Location = new System.Drawing.Point(10, 229);
        folderGroup.Name = StringTable.Get(-1394704367);
        folderGroup.Size = new System.Drawing.Size(693, 70);
        folderGroup.TabIndex = 168;
        folderGroup.TabStop = false;
        folderGroup.Text = StringTable.Get(-1394861386);
        // 
        // folderIconPictureBox
        // 
        folderIconPictureBox.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.Get(-1394704374))));
        folderIconPictureBox.Location = new System.Drawing.Point(9, 20);
        folderIconPictureBox.Name = StringTable.Get(-1394703892);
        folderIconPictureBox.Size = new System.Drawing.Size(16, 16);
        folderIconPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        folderIconPictureBox.TabIndex = 144;
        folderIconPictureBox.TabStop = false;
        // 
        // folderPathLabel
        // 
        folderPathLabel.AutoSize = true;
        folderPathLabel.Location = new System.Drawing.Point(5, 42);
        folderPathLabel.Name = StringTable.Get(-1394782265);
        folderPathLabel.Size = new System.Drawing.Size(155, 15);
        folderPathLabel.TabIndex = 143;
        folderPathLabel.Text = StringTable.Get(-1394861465);
        // 
        // folderPathTextBox
        // 
        folderPathTextBox.Location = new System.Drawing.Point(231, 39);
        folderPathTextBox.Name = StringTable.Get(-1394703932);
        folderPathTextBox.Size = new System.Drawing.Size(456, 23);
        folderPathTextBox.TabIndex = 142;
        // 
        // serverGroup
        // 
        serverGroup.Controls.Add(serverOptionCheckBox);
        serverGroup.Controls.Add(serverSecondLabel);
        serverGroup.Controls.Add(serverSecondTextBox);
        serverGroup.Controls.Add(serverEnabledCheckBox);
        serverGroup.Controls.Add(serverAddressTextBox);
        serverGroup.Controls.Add(serverAddressLabel);
        serverGroup.Controls.Add(serverThirdTextBox);
        serverGroup.Controls.Add(serverThirdLabel);
        serverGroup.Location = new System.Drawing.Point(10, 11);
        serverGroup.Name = StringTable.Get(-1394703962);
        serverGroup.Size = new System.Drawing.Size(693, 116);
        serverGroup.TabIndex = 167;
        serverGroup.TabStop = false;
        serverGroup.Text = StringTable.Get(-1394840048);
        // 
        // serverOptionCheckBox
        // 
        serverOptionCheckBox.Location = new System.Drawing.Point(379, 14);
        serverOptionCheckBox.Name = StringTable.Get(-1394703993);
        serverOptionCheckBox.Size = new System.Drawing.Size(220, 17);
        serverOptionCheckBox.TabIndex = 152;
        serverOptionCheckBox.Text = StringTable.Get(-1394845865);
        serverOptionCheckBox.UseVisualStyleBackColor = true;
        // 
        // serverSecondLabel
        // 
        serverSecondLabel.AutoSize = true;
        serverSecondLabel.Location = new System.Drawing.Point(6, 63);
        serverSecondLabel.Name = StringTable.Get(-1394786126);
        serverSecondLabel.Size = new System.Drawing.Size(154, 15);
        serverSecondLabel.TabIndex = 150;
        serverSecondLabel.Text = StringTable.Get(-1394855656);
        serverSecondLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // serverSecondTextBox
        // 
        serverSecondTextBox.Location = new System.Drawing.Point(231, 60);
        serverSecondTextBox.Name = StringTable.Get(-1394704043);
        serverSecondTextBox.Size = new System.Drawing.Size(456, 23);
        serverSecondTextBox.TabIndex = 149;
        // 
        // serverEnabledCheckBox
        // 
        serverEnabledCheckBox.Location = new System.Drawing.Point(8, 18);
        serverEnabledCheckBox.Name = StringTable.Get(-1394704074);
        serverEnabledCheckBox.Size = new System.Drawing.Size(220, 17);
        serverEnabledCheckBox.TabIndex = 143;
        serverEnabledCheckBox.Text = StringTable.Get(-1394840048);
        serverEnabledCheckBox.UseVisualStyleBackColor = true;
        // 
        // serverAddressTextBox
        // 
        serverAddressTextBox.Location = new System.Drawing.Point(231, 37);
        serverAddressTextBox.Name = StringTable.Get(-1394704109);
        serverAddressTextBox.Size = new System.Drawing.Size(456, 23);
        serverAddressTextBox.TabIndex = 144;
        // 
        // serverAddressLabel
        // 
        serverAddressLabel.AutoSize = true;
        serverAddressLabel.Location = new System.Drawing.Point(5, 40);
        serverAddressLabel.Name = StringTable.Get(-1394782457);
        serverAddressLabel.Size = new System.Drawing.Size(49, 15);
        serverAddressLabel.TabIndex = 146;
        serverAddressLabel.Text = StringTable.Get(-1394855657);
        serverAddressLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // serverThirdTextBox
        // 
        serverThirdTextBox.Location = new System.Drawing.Point(231, 84);
        serverThirdTextBox.Name = StringTable.Get(-1394704118);
        serverThirdTextBox.Size = new System.Drawing.Size(456, 23);
        serverThirdTextBox.TabIndex = 147;
        // 
        // serverThirdLabel
        // 
        serverThirdLabel.AutoSize = true;
        serverThirdLabel.Location = new System.Drawing.Point(5, 87);
        serverThirdLabel.Name = StringTable.Get(-1394782412);
        serverThirdLabel.Size = new System.Drawing.Size(89, 15);
        serverThirdLabel.TabIndex = 148;
        serverThirdLabel.Text = StringTable.Get(-1394860781);
        // 
        // notesTab
        // 
        notesTab.Controls.Add(notesLabel);
        notesTab.Controls.Add(notesTextBox);
        notesTab.Location = new System.Drawing.Point(4, 24);
        notesTab.Name = StringTable.Get(-1394700567);
        notesTab.Padding = new System.Windows.Forms.Padding(3);
        notesTab.Size = new System.Drawing.Size(706, 513);
        notesTab.TabIndex = 6;
        notesTab.Text = StringTable.Get(-1394844243);
        notesTab.UseVisualStyleBackColor = true;
        // 
        // notesLabel
        // 
        notesLabel.AutoSize = true;
        notesLabel.Location = new System.Drawing.Point(6, 15);
        notesLabel.Name = StringTable.Get(-1394700604);
        notesLabel.Size = new System.Drawing.Size(100, 15);
        notesLabel.TabIndex = 1;
        notesLabel.Text = StringTable.Get(-1394844261);
        // 
        // notesTextBox
        // 
        notesTextBox.Location = new System.Drawing.Point(6, 31);
        notesTextBox.Multiline = true;
        notesTextBox.Name = StringTable.Get(-1394700611);
        notesTextBox.Size = new System.Drawing.Size(694, 478);
        notesTextBox.TabIndex = 0;
        // 
        // machinePictureBox
        // 
        machinePictureBox.BackColor = System.Drawing.Color.White;
        machinePictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        machinePictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
        machinePictureBox.Location = new System.Drawing.Point(613, 9);
        machinePictureBox.Name = StringTable.Get(-1394784142);
        machinePictureBox.Size = new System.Drawing.Size(100, 100);
        machinePictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
        machinePictureBox.TabIndex = 42;
        machinePictureBox.TabStop = false;
        // 
        // MachineExportSettingsPanel
        // 
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        Controls.Add(machinePictureBox);
        Controls.Add(mainTabControl);
        Controls.Add(machineGroup);
        Name = StringTable.Get(-1394784091);
        Size = new System.Drawing.Size(720, 658);
        ((System.ComponentModel.ISupportInitialize)(offsetTopRightPictureBox)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(offsetTopLeftPictureBox)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(offsetBottomRightPictureBox)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(offsetBottomLeftPictureBox)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(offsetCenterPictureBox)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(buildVolumeYNumeric)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(buildVolumeXNumeric)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(buildVolumeZNumeric)).EndInit();
        machineGroup.ResumeLayout(false);
        machineGroup.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(offsetYNumeric)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(offsetXNumeric)).EndInit();
        mainTabControl.ResumeLayout(false);
        generalTab.ResumeLayout(false);
        platformGroup.ResumeLayout(false);
        platformGroup.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(machinePreviewPictureBox)).EndInit();
        buildVolumeGroup.ResumeLayout(false);
        buildVolumeGroup.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(resolutionYNumeric)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(resolutionXNumeric)).EndInit();
        offsetGroup.ResumeLayout(false);
        offsetGroup.PerformLayout();
        marginGroup.ResumeLayout(false);
        marginGroup.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(marginTopLeftNumeric)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(marginTopRightNumeric)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(marginBottomLeftNumeric)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(marginBottomRightNumeric)).EndInit();
        platformTab.ResumeLayout(false);
        platformLabelsGroup.ResumeLayout(false);
        platformLabelsGroup.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(axisSystemPictureBox)).EndInit();
        platformSectionGroup.ResumeLayout(false);
        platformSectionGroup.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(buildTableHighNumeric)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(requiredMaterialNumeric)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(buildTableLowNumeric)).EndInit();
        supportProfilesTab.ResumeLayout(false);
        printProfilesTab.ResumeLayout(false);
        customCodeTab.ResumeLayout(false);
        customCodeGroup.ResumeLayout(false);
        customCodeGroup.PerformLayout();
        customFileGroup.ResumeLayout(false);
        customFileGroup.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(customFilePictureBox)).EndInit();
        outputTab.ResumeLayout(false);
        outputOffsetGroup.ResumeLayout(false);
        outputOffsetGroup.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(outputOffsetNumeric)).EndInit();
        layerGroup.ResumeLayout(false);
        layerGroup.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(layerRepeatNumeric)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(layerHeightNumeric)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(layerCountNumeric)).EndInit();
        outputFormatGroup.ResumeLayout(false);
        outputFormatGroup.PerformLayout();
        deviceTab.ResumeLayout(false);
        deviceItemsGroup.ResumeLayout(false);
        deviceGroup.ResumeLayout(false);
        deviceGroup.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(deviceSecondValueInfoPictureBox)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(deviceFirstValueInfoPictureBox)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(devicePictureBox)).EndInit();
        deviceExtraGroup.ResumeLayout(false);
        deviceExtraGroup.PerformLayout();
        deviceFileGroup.ResumeLayout(false);
        deviceFileGroup.PerformLayout();
        connectionTab.ResumeLayout(false);
        intervalGroup.ResumeLayout(false);
        intervalGroup.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(intervalSecondNumeric)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(intervalFirstNumeric)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(intervalIconPictureBox)).EndInit();
        credentialsGroup.ResumeLayout(false);
        credentialsGroup.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(credentialsIconPictureBox)).EndInit();
        accountGroup.ResumeLayout(false);
        accountGroup.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(accountInfoPictureBox)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(accountIconPictureBox)).EndInit();
        folderGroup.ResumeLayout(false);
        folderGroup.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(folderIconPictureBox)).EndInit();
        serverGroup.ResumeLayout(false);
        serverGroup.PerformLayout();
        notesTab.ResumeLayout(false);
        notesTab.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(machinePictureBox)).EndInit();
        ResumeLayout(false);
    }

    #endregion
}
