partial class ColorAdjustPanel {
	/// <summary>
	/// Variablendeklaration.
	/// </summary>
	private System.ComponentModel.IContainer components;
	
	/// <summary>
	/// Verwendete Ressourcen bereinigen.
	/// </summary>
	/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
	protected override void Dispose(bool disposing) {
		if (disposing && (components != null)) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}
	
	#region Vom Windows Form-Designer generierter Code
	
	/// <summary>
	/// Erforderliche Methode für die Designerunterstützung.
	/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
	/// </summary>
	void InitializeComponent() {
		this.groupBox = new System.Windows.Forms.GroupBox();
		this.accentMarker3 = new System.Windows.Forms.Panel();
		this.secondaryMarker3 = new System.Windows.Forms.Panel();
		this.primaryMarker3 = new System.Windows.Forms.Panel();
		this.accentMarker2 = new System.Windows.Forms.Panel();
		this.secondaryMarker2 = new System.Windows.Forms.Panel();
		this.primaryMarker2 = new System.Windows.Forms.Panel();
		this.accentMarker1 = new System.Windows.Forms.Panel();
		this.secondaryMarker1 = new System.Windows.Forms.Panel();
		this.primaryMarker1 = new System.Windows.Forms.Panel();
		this.closedCheckBox = new System.Windows.Forms.CheckBox();
		this.resetSmoothnessButton = new System.Windows.Forms.Button();
		this.resetRadiusButton = new System.Windows.Forms.Button();
		this.resetThicknessButton = new System.Windows.Forms.Button();
		this.applySmoothnessButton = new System.Windows.Forms.Button();
		this.applyRadiusButton = new System.Windows.Forms.Button();
		this.applyThicknessButton = new System.Windows.Forms.Button();
		this.thicknessUnitLabel = new System.Windows.Forms.Label();
		this.radiusUnitLabel = new System.Windows.Forms.Label();
		this.smoothnessUnitLabel = new System.Windows.Forms.Label();
		this.smoothnessNumeric = new System.Windows.Forms.NumericUpDown();
		this.radiusNumeric = new System.Windows.Forms.NumericUpDown();
		this.thicknessNumeric = new System.Windows.Forms.NumericUpDown();
		this.smoothnessLabel = new System.Windows.Forms.Label();
		this.radiusLabel = new System.Windows.Forms.Label();
		this.thicknessLabel = new System.Windows.Forms.Label();
		this.section3HeaderLabel = new System.Windows.Forms.Label();
		this.section3Strip = new ColorStripControl();
		this.paddingLabel = new System.Windows.Forms.Label();
		this.spacingLabel = new System.Windows.Forms.Label();
		this.bottomLabel = new System.Windows.Forms.Label();
		this.bottomNumeric = new System.Windows.Forms.NumericUpDown();
		this.spacingNumeric = new System.Windows.Forms.NumericUpDown();
		this.paddingNumeric = new System.Windows.Forms.NumericUpDown();
		this.section2HeaderLabel = new System.Windows.Forms.Label();
		this.section2Strip = new ColorStripControl();
		this.section1HeaderLabel = new System.Windows.Forms.Label();
		this.section1Strip = new ColorStripControl();
		this.rightNumeric = new System.Windows.Forms.NumericUpDown();
		this.topNumeric = new System.Windows.Forms.NumericUpDown();
		this.leftNumeric = new System.Windows.Forms.NumericUpDown();
		this.applyRightButton = new System.Windows.Forms.Button();
		this.resetRightButton = new System.Windows.Forms.Button();
		this.rightLabel = new System.Windows.Forms.Label();
		this.applyTopButton = new System.Windows.Forms.Button();
		this.resetTopButton = new System.Windows.Forms.Button();
		this.topLabel = new System.Windows.Forms.Label();
		this.applyLeftButton = new System.Windows.Forms.Button();
		this.resetLeftButton = new System.Windows.Forms.Button();
		this.leftLabel = new System.Windows.Forms.Label();
		this.footerStrip = new ColorStripControl();
		this.groupBox.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.smoothnessNumeric)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.radiusNumeric)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.thicknessNumeric)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.bottomNumeric)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.spacingNumeric)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.paddingNumeric)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.rightNumeric)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.topNumeric)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.leftNumeric)).BeginInit();
		this.SuspendLayout();
		// 
		// groupBox
		// 
		this.groupBox.Controls.Add(this.accentMarker3);
		this.groupBox.Controls.Add(this.secondaryMarker3);
		this.groupBox.Controls.Add(this.primaryMarker3);
		this.groupBox.Controls.Add(this.accentMarker2);
		this.groupBox.Controls.Add(this.secondaryMarker2);
		this.groupBox.Controls.Add(this.primaryMarker2);
		this.groupBox.Controls.Add(this.accentMarker1);
		this.groupBox.Controls.Add(this.secondaryMarker1);
		this.groupBox.Controls.Add(this.primaryMarker1);
		this.groupBox.Controls.Add(this.closedCheckBox);
		this.groupBox.Controls.Add(this.resetSmoothnessButton);
		this.groupBox.Controls.Add(this.resetRadiusButton);
		this.groupBox.Controls.Add(this.resetThicknessButton);
		this.groupBox.Controls.Add(this.applySmoothnessButton);
		this.groupBox.Controls.Add(this.applyRadiusButton);
		this.groupBox.Controls.Add(this.applyThicknessButton);
		this.groupBox.Controls.Add(this.thicknessUnitLabel);
		this.groupBox.Controls.Add(this.radiusUnitLabel);
		this.groupBox.Controls.Add(this.smoothnessUnitLabel);
		this.groupBox.Controls.Add(this.smoothnessNumeric);
		this.groupBox.Controls.Add(this.radiusNumeric);
		this.groupBox.Controls.Add(this.thicknessNumeric);
		this.groupBox.Controls.Add(this.smoothnessLabel);
		this.groupBox.Controls.Add(this.radiusLabel);
		this.groupBox.Controls.Add(this.thicknessLabel);
		this.groupBox.Controls.Add(this.section3HeaderLabel);
		this.groupBox.Controls.Add(this.section3Strip);
		this.groupBox.Controls.Add(this.paddingLabel);
		this.groupBox.Controls.Add(this.spacingLabel);
		this.groupBox.Controls.Add(this.bottomLabel);
		this.groupBox.Controls.Add(this.bottomNumeric);
		this.groupBox.Controls.Add(this.spacingNumeric);
		this.groupBox.Controls.Add(this.paddingNumeric);
		this.groupBox.Controls.Add(this.section2HeaderLabel);
		this.groupBox.Controls.Add(this.section2Strip);
		this.groupBox.Controls.Add(this.section1HeaderLabel);
		this.groupBox.Controls.Add(this.section1Strip);
		this.groupBox.Controls.Add(this.rightNumeric);
		this.groupBox.Controls.Add(this.topNumeric);
		this.groupBox.Controls.Add(this.leftNumeric);
		this.groupBox.Controls.Add(this.applyRightButton);
		this.groupBox.Controls.Add(this.resetRightButton);
		this.groupBox.Controls.Add(this.rightLabel);
		this.groupBox.Controls.Add(this.applyTopButton);
		this.groupBox.Controls.Add(this.resetTopButton);
		this.groupBox.Controls.Add(this.topLabel);
		this.groupBox.Controls.Add(this.applyLeftButton);
		this.groupBox.Controls.Add(this.resetLeftButton);
		this.groupBox.Controls.Add(this.leftLabel);
		this.groupBox.Controls.Add(this.footerStrip);
		this.groupBox.Dock = System.Windows.Forms.DockStyle.Fill;
		this.groupBox.Location = new System.Drawing.Point(0, 0);
		this.groupBox.Margin = new System.Windows.Forms.Padding(16);
		this.groupBox.Name = StringTable.GetString(-1394777559);
		this.groupBox.Size = new System.Drawing.Size(435, 550);
		this.groupBox.TabIndex = 0;
		this.groupBox.TabStop = false;
		// 
		// accentMarker3
		// 
		this.accentMarker3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.accentMarker3.Location = new System.Drawing.Point(187, 381);
		this.accentMarker3.Name = StringTable.GetString(-1394778421);
		this.accentMarker3.Size = new System.Drawing.Size(10, 20);
		this.accentMarker3.TabIndex = 202;
		// 
		// secondaryMarker3
		// 
		this.secondaryMarker3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.secondaryMarker3.Location = new System.Drawing.Point(187, 351);
		this.secondaryMarker3.Name = StringTable.GetString(-1394778437);
		this.secondaryMarker3.Size = new System.Drawing.Size(10, 20);
		this.secondaryMarker3.TabIndex = 201;
		// 
		// primaryMarker3
		// 
		this.primaryMarker3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.primaryMarker3.Location = new System.Drawing.Point(187, 321);
		this.primaryMarker3.Name = StringTable.GetString(-1394778453);
		this.primaryMarker3.Size = new System.Drawing.Size(10, 20);
		this.primaryMarker3.TabIndex = 200;
		// 
		// accentMarker2
		// 
		this.accentMarker2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.accentMarker2.Location = new System.Drawing.Point(265, 249);
		this.accentMarker2.Name = StringTable.GetString(-1394778469);
		this.accentMarker2.Size = new System.Drawing.Size(10, 20);
		this.accentMarker2.TabIndex = 199;
		// 
		// secondaryMarker2
		// 
		this.secondaryMarker2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.secondaryMarker2.Location = new System.Drawing.Point(265, 221);
		this.secondaryMarker2.Name = StringTable.GetString(-1394778484);
		this.secondaryMarker2.Size = new System.Drawing.Size(10, 20);
		this.secondaryMarker2.TabIndex = 198;
		// 
		// primaryMarker2
		// 
		this.primaryMarker2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.primaryMarker2.Location = new System.Drawing.Point(265, 192);
		this.primaryMarker2.Name = StringTable.GetString(-1394778499);
		this.primaryMarker2.Size = new System.Drawing.Size(10, 20);
		this.primaryMarker2.TabIndex = 197;
		// 
		// accentMarker1
		// 
		this.accentMarker1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.accentMarker1.Location = new System.Drawing.Point(196, 116);
		this.accentMarker1.Name = StringTable.GetString(-1394778514);
		this.accentMarker1.Size = new System.Drawing.Size(10, 20);
		this.accentMarker1.TabIndex = 196;
		// 
		// secondaryMarker1
		// 
		this.secondaryMarker1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.secondaryMarker1.Location = new System.Drawing.Point(196, 87);
		this.secondaryMarker1.Name = StringTable.GetString(-1394778544);
		this.secondaryMarker1.Size = new System.Drawing.Size(10, 20);
		this.secondaryMarker1.TabIndex = 196;
		// 
		// primaryMarker1
		// 
		this.primaryMarker1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.primaryMarker1.Location = new System.Drawing.Point(196, 58);
		this.primaryMarker1.Name = StringTable.GetString(-1394778558);
		this.primaryMarker1.Size = new System.Drawing.Size(10, 20);
		this.primaryMarker1.TabIndex = 195;
		// 
		// closedCheckBox
		// 
		this.closedCheckBox.AutoSize = true;
		this.closedCheckBox.Location = new System.Drawing.Point(11, 420);
		this.closedCheckBox.Name = StringTable.GetString(-1394778572);
		this.closedCheckBox.Size = new System.Drawing.Size(164, 17);
		this.closedCheckBox.TabIndex = 23;
		this.closedCheckBox.Text = StringTable.GetString(-1394838966);
		this.closedCheckBox.UseVisualStyleBackColor = true;
		// 
		// resetSmoothnessButton
		// 
		this.resetSmoothnessButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.resetSmoothnessButton.Location = new System.Drawing.Point(364, 377);
		this.resetSmoothnessButton.Name = StringTable.GetString(-1394778588);
		this.resetSmoothnessButton.Size = new System.Drawing.Size(61, 23);
		this.resetSmoothnessButton.TabIndex = 21;
		this.resetSmoothnessButton.Text = StringTable.GetString(-1394778596);
		this.resetSmoothnessButton.UseVisualStyleBackColor = true;
		this.resetSmoothnessButton.Click += new System.EventHandler(this.resetSmoothnessButton_Click);
		// 
		// resetRadiusButton
		// 
		this.resetRadiusButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.resetRadiusButton.Location = new System.Drawing.Point(364, 349);
		this.resetRadiusButton.Name = StringTable.GetString(-1394778620);
		this.resetRadiusButton.Size = new System.Drawing.Size(61, 23);
		this.resetRadiusButton.TabIndex = 17;
		this.resetRadiusButton.Text = StringTable.GetString(-1394778596);
		this.resetRadiusButton.UseVisualStyleBackColor = true;
		this.resetRadiusButton.Click += new System.EventHandler(this.resetRadiusButton_Click);
		// 
		// resetThicknessButton
		// 
		this.resetThicknessButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.resetThicknessButton.Location = new System.Drawing.Point(364, 320);
		this.resetThicknessButton.Name = StringTable.GetString(-1394778116);
		this.resetThicknessButton.Size = new System.Drawing.Size(61, 23);
		this.resetThicknessButton.TabIndex = 14;
		this.resetThicknessButton.Text = StringTable.GetString(-1394778596);
		this.resetThicknessButton.UseVisualStyleBackColor = true;
		this.resetThicknessButton.Click += new System.EventHandler(this.resetThicknessButton_Click);
		// 
		// applySmoothnessButton
		// 
		this.applySmoothnessButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.applySmoothnessButton.Location = new System.Drawing.Point(199, 379);
		this.applySmoothnessButton.Name = StringTable.GetString(-1394778156);
		this.applySmoothnessButton.Size = new System.Drawing.Size(61, 23);
		this.applySmoothnessButton.TabIndex = 18;
		this.applySmoothnessButton.Text = StringTable.GetString(-1394820623);
		this.applySmoothnessButton.UseVisualStyleBackColor = true;
		this.applySmoothnessButton.Click += new System.EventHandler(this.applySmoothnessButton_Click);
		// 
		// applyRadiusButton
		// 
		this.applyRadiusButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.applyRadiusButton.Location = new System.Drawing.Point(199, 350);
		this.applyRadiusButton.Name = StringTable.GetString(-1394778163);
		this.applyRadiusButton.Size = new System.Drawing.Size(61, 23);
		this.applyRadiusButton.TabIndex = 15;
		this.applyRadiusButton.Text = StringTable.GetString(-1394820623);
		this.applyRadiusButton.UseVisualStyleBackColor = true;
		this.applyRadiusButton.Click += new System.EventHandler(this.applyRadiusButton_Click);
		// 
		// applyThicknessButton
		// 
		this.applyThicknessButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.applyThicknessButton.Location = new System.Drawing.Point(199, 319);
		this.applyThicknessButton.Name = StringTable.GetString(-1394778202);
		this.applyThicknessButton.Size = new System.Drawing.Size(61, 23);
		this.applyThicknessButton.TabIndex = 12;
		this.applyThicknessButton.Text = StringTable.GetString(-1394820623);
		this.applyThicknessButton.UseVisualStyleBackColor = true;
		this.applyThicknessButton.Click += new System.EventHandler(this.applyThicknessButton_Click);
		// 
		// thicknessUnitLabel
		// 
		this.thicknessUnitLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.thicknessUnitLabel.AutoSize = true;
		this.thicknessUnitLabel.Location = new System.Drawing.Point(347, 323);
		this.thicknessUnitLabel.Name = StringTable.GetString(-1394775235);
		this.thicknessUnitLabel.Size = new System.Drawing.Size(11, 13);
		this.thicknessUnitLabel.TabIndex = 194;
		this.thicknessUnitLabel.Text = StringTable.GetString(-1394791038);
		// 
		// radiusUnitLabel
		// 
		this.radiusUnitLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.radiusUnitLabel.AutoSize = true;
		this.radiusUnitLabel.Location = new System.Drawing.Point(347, 355);
		this.radiusUnitLabel.Name = StringTable.GetString(-1394775861);
		this.radiusUnitLabel.Size = new System.Drawing.Size(11, 13);
		this.radiusUnitLabel.TabIndex = 193;
		this.radiusUnitLabel.Text = StringTable.GetString(-1394791038);
		// 
		// smoothnessUnitLabel
		// 
		this.smoothnessUnitLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.smoothnessUnitLabel.AutoSize = true;
		this.smoothnessUnitLabel.Location = new System.Drawing.Point(347, 385);
		this.smoothnessUnitLabel.Name = StringTable.GetString(-1394775221);
		this.smoothnessUnitLabel.Size = new System.Drawing.Size(11, 13);
		this.smoothnessUnitLabel.TabIndex = 24;
		this.smoothnessUnitLabel.Text = StringTable.GetString(-1394791038);
		// 
		// smoothnessNumeric
		// 
		this.smoothnessNumeric.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.smoothnessNumeric.DecimalPlaces = 2;
		this.smoothnessNumeric.Location = new System.Drawing.Point(266, 380);
		this.smoothnessNumeric.Maximum = new decimal(new int[] {
		360,
		0,
		0,
		0});
		this.smoothnessNumeric.Minimum = new decimal(new int[] {
		360,
		0,
		0,
		-2147483648});
		this.smoothnessNumeric.Name = StringTable.GetString(-1394778209);
		this.smoothnessNumeric.Size = new System.Drawing.Size(80, 20);
		this.smoothnessNumeric.TabIndex = 19;
		this.smoothnessNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		this.smoothnessNumeric.Value = new decimal(new int[] {
		10,
		0,
		0,
		0});
		// 
		// radiusNumeric
		// 
		this.radiusNumeric.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.radiusNumeric.DecimalPlaces = 2;
		this.radiusNumeric.Location = new System.Drawing.Point(266, 351);
		this.radiusNumeric.Maximum = new decimal(new int[] {
		360,
		0,
		0,
		0});
		this.radiusNumeric.Minimum = new decimal(new int[] {
		360,
		0,
		0,
		-2147483648});
		this.radiusNumeric.Name = StringTable.GetString(-1394778252);
		this.radiusNumeric.Size = new System.Drawing.Size(80, 20);
		this.radiusNumeric.TabIndex = 16;
		this.radiusNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		this.radiusNumeric.Value = new decimal(new int[] {
		10,
		0,
		0,
		0});
		// 
		// thicknessNumeric
		// 
		this.thicknessNumeric.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.thicknessNumeric.DecimalPlaces = 2;
		this.thicknessNumeric.Location = new System.Drawing.Point(266, 321);
		this.thicknessNumeric.Maximum = new decimal(new int[] {
		360,
		0,
		0,
		0});
		this.thicknessNumeric.Minimum = new decimal(new int[] {
		360,
		0,
		0,
		-2147483648});
		this.thicknessNumeric.Name = StringTable.GetString(-1394778263);
		this.thicknessNumeric.Size = new System.Drawing.Size(80, 20);
		this.thicknessNumeric.TabIndex = 13;
		this.thicknessNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		this.thicknessNumeric.Value = new decimal(new int[] {
		10,
		0,
		0,
		0});
		// 
		// smoothnessLabel
		// 
		this.smoothnessLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.smoothnessLabel.AutoSize = true;
		this.smoothnessLabel.Location = new System.Drawing.Point(142, 384);
		this.smoothnessLabel.Name = StringTable.GetString(-1394775847);
		this.smoothnessLabel.Size = new System.Drawing.Size(33, 13);
		this.smoothnessLabel.TabIndex = 188;
		this.smoothnessLabel.Text = StringTable.GetString(-1394849796);
		// 
		// radiusLabel
		// 
		this.radiusLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.radiusLabel.AutoSize = true;
		this.radiusLabel.Location = new System.Drawing.Point(142, 355);
		this.radiusLabel.Name = StringTable.GetString(-1394778290);
		this.radiusLabel.Size = new System.Drawing.Size(33, 13);
		this.radiusLabel.TabIndex = 187;
		this.radiusLabel.Text = StringTable.GetString(-1394850233);
		// 
		// thicknessLabel
		// 
		this.thicknessLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.thicknessLabel.AutoSize = true;
		this.thicknessLabel.BackColor = System.Drawing.SystemColors.Control;
		this.thicknessLabel.Location = new System.Drawing.Point(142, 323);
		this.thicknessLabel.Name = StringTable.GetString(-1394775288);
		this.thicknessLabel.Size = new System.Drawing.Size(33, 13);
		this.thicknessLabel.TabIndex = 186;
		this.thicknessLabel.Text = StringTable.GetString(-1394845396);
		// 
		// section3HeaderLabel
		// 
		this.section3HeaderLabel.BackColor = System.Drawing.Color.Transparent;
		this.section3HeaderLabel.Font = new System.Drawing.Font(StringTable.GetString(-1394808919), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.section3HeaderLabel.Location = new System.Drawing.Point(8, 297);
		this.section3HeaderLabel.Name = StringTable.GetString(-1394774121);
		this.section3HeaderLabel.Size = new System.Drawing.Size(189, 17);
		this.section3HeaderLabel.TabIndex = 185;
		this.section3HeaderLabel.Text = StringTable.GetString(-1394838969);
		// 
		// section3Strip
		// 
		this.section3Strip.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
		this.section3Strip.SetLineColor(System.Drawing.Color.LightGray);
		this.section3Strip.Location = new System.Drawing.Point(72, 291);
		this.section3Strip.Name = StringTable.GetString(-1394778320);
		this.section3Strip.Size = new System.Drawing.Size(353, 23);
		this.section3Strip.TabIndex = 184;
		this.section3Strip.Text = StringTable.GetString(-1394778320);
		// 
		// paddingLabel
		// 
		this.paddingLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.paddingLabel.AutoSize = true;
		this.paddingLabel.Location = new System.Drawing.Point(241, 251);
		this.paddingLabel.Name = StringTable.GetString(-1394776774);
		this.paddingLabel.Size = new System.Drawing.Size(14, 13);
		this.paddingLabel.TabIndex = 183;
		this.paddingLabel.Text = StringTable.GetString(-1394797898);
		// 
		// spacingLabel
		// 
		this.spacingLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.spacingLabel.AutoSize = true;
		this.spacingLabel.Location = new System.Drawing.Point(241, 223);
		this.spacingLabel.Name = StringTable.GetString(-1394777125);
		this.spacingLabel.Size = new System.Drawing.Size(14, 13);
		this.spacingLabel.TabIndex = 182;
		this.spacingLabel.Text = StringTable.GetString(-1394791378);
		// 
		// bottomLabel
		// 
		this.bottomLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.bottomLabel.AutoSize = true;
		this.bottomLabel.Location = new System.Drawing.Point(241, 194);
		this.bottomLabel.Name = StringTable.GetString(-1394774118);
		this.bottomLabel.Size = new System.Drawing.Size(14, 13);
		this.bottomLabel.TabIndex = 181;
		this.bottomLabel.Text = StringTable.GetString(-1394791386);
		// 
		// bottomNumeric
		// 
		this.bottomNumeric.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.bottomNumeric.DecimalPlaces = 2;
		this.bottomNumeric.Location = new System.Drawing.Point(278, 192);
		this.bottomNumeric.Maximum = new decimal(new int[] {
		100000,
		0,
		0,
		0});
		this.bottomNumeric.Minimum = new decimal(new int[] {
		100000,
		0,
		0,
		-2147483648});
		this.bottomNumeric.Name = StringTable.GetString(-1394778327);
		this.bottomNumeric.Size = new System.Drawing.Size(80, 20);
		this.bottomNumeric.TabIndex = 9;
		this.bottomNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		// 
		// spacingNumeric
		// 
		this.spacingNumeric.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.spacingNumeric.DecimalPlaces = 2;
		this.spacingNumeric.Location = new System.Drawing.Point(278, 221);
		this.spacingNumeric.Maximum = new decimal(new int[] {
		100000,
		0,
		0,
		0});
		this.spacingNumeric.Minimum = new decimal(new int[] {
		100000,
		0,
		0,
		-2147483648});
		this.spacingNumeric.Name = StringTable.GetString(-1394778367);
		this.spacingNumeric.Size = new System.Drawing.Size(80, 20);
		this.spacingNumeric.TabIndex = 10;
		this.spacingNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		// 
		// paddingNumeric
		// 
		this.paddingNumeric.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.paddingNumeric.DecimalPlaces = 2;
		this.paddingNumeric.Location = new System.Drawing.Point(278, 249);
		this.paddingNumeric.Maximum = new decimal(new int[] {
		100000,
		0,
		0,
		0});
		this.paddingNumeric.Minimum = new decimal(new int[] {
		100000,
		0,
		0,
		-2147483648});
		this.paddingNumeric.Name = StringTable.GetString(-1394778887);
		this.paddingNumeric.Size = new System.Drawing.Size(80, 20);
		this.paddingNumeric.TabIndex = 11;
		this.paddingNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		// 
		// section2HeaderLabel
		// 
		this.section2HeaderLabel.BackColor = System.Drawing.Color.Transparent;
		this.section2HeaderLabel.Font = new System.Drawing.Font(StringTable.GetString(-1394808919), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.section2HeaderLabel.Location = new System.Drawing.Point(8, 165);
		this.section2HeaderLabel.Name = StringTable.GetString(-1394776787);
		this.section2HeaderLabel.Size = new System.Drawing.Size(189, 17);
		this.section2HeaderLabel.TabIndex = 177;
		this.section2HeaderLabel.Text = StringTable.GetString(-1394807605);
		// 
		// section2Strip
		// 
		this.section2Strip.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
		this.section2Strip.SetLineColor(System.Drawing.Color.LightGray);
		this.section2Strip.Location = new System.Drawing.Point(156, 159);
		this.section2Strip.Name = StringTable.GetString(-1394778927);
		this.section2Strip.Size = new System.Drawing.Size(272, 23);
		this.section2Strip.TabIndex = 176;
		this.section2Strip.Text = StringTable.GetString(-1394778927);
		// 
		// section1HeaderLabel
		// 
		this.section1HeaderLabel.BackColor = System.Drawing.Color.Transparent;
		this.section1HeaderLabel.Font = new System.Drawing.Font(StringTable.GetString(-1394808919), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.section1HeaderLabel.Location = new System.Drawing.Point(6, 28);
		this.section1HeaderLabel.Name = StringTable.GetString(-1394777284);
		this.section1HeaderLabel.Size = new System.Drawing.Size(189, 17);
		this.section1HeaderLabel.TabIndex = 175;
		this.section1HeaderLabel.Text = StringTable.GetString(-1394837569);
		// 
		// section1Strip
		// 
		this.section1Strip.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
		this.section1Strip.SetLineColor(System.Drawing.Color.LightGray);
		this.section1Strip.Location = new System.Drawing.Point(156, 22);
		this.section1Strip.Name = StringTable.GetString(-1394778934);
		this.section1Strip.Size = new System.Drawing.Size(270, 23);
		this.section1Strip.TabIndex = 174;
		this.section1Strip.Text = StringTable.GetString(-1394778934);
		// 
		// rightNumeric
		// 
		this.rightNumeric.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.rightNumeric.DecimalPlaces = 2;
		this.rightNumeric.Location = new System.Drawing.Point(278, 117);
		this.rightNumeric.Maximum = new decimal(new int[] {
		100000,
		0,
		0,
		0});
		this.rightNumeric.Minimum = new decimal(new int[] {
		100000,
		0,
		0,
		-2147483648});
		this.rightNumeric.Name = StringTable.GetString(-1394778973);
		this.rightNumeric.Size = new System.Drawing.Size(80, 20);
		this.rightNumeric.TabIndex = 7;
		this.rightNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		this.rightNumeric.Value = new decimal(new int[] {
		10,
		0,
		0,
		0});
		// 
		// topNumeric
		// 
		this.topNumeric.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.topNumeric.DecimalPlaces = 2;
		this.topNumeric.Location = new System.Drawing.Point(278, 88);
		this.topNumeric.Maximum = new decimal(new int[] {
		100000,
		0,
		0,
		0});
		this.topNumeric.Minimum = new decimal(new int[] {
		100000,
		0,
		0,
		-2147483648});
		this.topNumeric.Name = StringTable.GetString(-1394778981);
		this.topNumeric.Size = new System.Drawing.Size(80, 20);
		this.topNumeric.TabIndex = 4;
		this.topNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		this.topNumeric.Value = new decimal(new int[] {
		10,
		0,
		0,
		0});
		// 
		// leftNumeric
		// 
		this.leftNumeric.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.leftNumeric.DecimalPlaces = 2;
		this.leftNumeric.Location = new System.Drawing.Point(278, 59);
		this.leftNumeric.Maximum = new decimal(new int[] {
		100000,
		0,
		0,
		0});
		this.leftNumeric.Minimum = new decimal(new int[] {
		100000,
		0,
		0,
		-2147483648});
		this.leftNumeric.Name = StringTable.GetString(-1394779021);
		this.leftNumeric.Size = new System.Drawing.Size(80, 20);
		this.leftNumeric.TabIndex = 1;
		this.leftNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		this.leftNumeric.Value = new decimal(new int[] {
		10,
		0,
		0,
		0});
		// 
		// applyRightButton
		// 
		this.applyRightButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.applyRightButton.Location = new System.Drawing.Point(208, 115);
		this.applyRightButton.Name = StringTable.GetString(-1394779029);
		this.applyRightButton.Size = new System.Drawing.Size(64, 23);
		this.applyRightButton.TabIndex = 6;
		this.applyRightButton.Text = StringTable.GetString(-1394820623);
		this.applyRightButton.UseVisualStyleBackColor = true;
		this.applyRightButton.Click += new System.EventHandler(this.applyRightButton_Click);
		// 
		// resetRightButton
		// 
		this.resetRightButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.resetRightButton.Location = new System.Drawing.Point(364, 115);
		this.resetRightButton.Name = StringTable.GetString(-1394779065);
		this.resetRightButton.Size = new System.Drawing.Size(64, 23);
		this.resetRightButton.TabIndex = 8;
		this.resetRightButton.Text = StringTable.GetString(-1394778596);
		this.resetRightButton.UseVisualStyleBackColor = true;
		this.resetRightButton.Click += new System.EventHandler(this.resetRightButton_Click);
		// 
		// rightLabel
		// 
		this.rightLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.rightLabel.AutoSize = true;
		this.rightLabel.Location = new System.Drawing.Point(174, 120);
		this.rightLabel.Name = StringTable.GetString(-1394777889);
		this.rightLabel.Size = new System.Drawing.Size(14, 13);
		this.rightLabel.TabIndex = 168;
		this.rightLabel.Text = StringTable.GetString(-1394797898);
		// 
		// applyTopButton
		// 
		this.applyTopButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.applyTopButton.Location = new System.Drawing.Point(208, 86);
		this.applyTopButton.Name = StringTable.GetString(-1394779086);
		this.applyTopButton.Size = new System.Drawing.Size(64, 23);
		this.applyTopButton.TabIndex = 3;
		this.applyTopButton.Text = StringTable.GetString(-1394820623);
		this.applyTopButton.UseVisualStyleBackColor = true;
		this.applyTopButton.Click += new System.EventHandler(this.applyTopButton_Click);
		// 
		// resetTopButton
		// 
		this.resetTopButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.resetTopButton.Location = new System.Drawing.Point(364, 86);
		this.resetTopButton.Name = StringTable.GetString(-1394779090);
		this.resetTopButton.Size = new System.Drawing.Size(64, 23);
		this.resetTopButton.TabIndex = 5;
		this.resetTopButton.Text = StringTable.GetString(-1394778596);
		this.resetTopButton.UseVisualStyleBackColor = true;
		this.resetTopButton.Click += new System.EventHandler(this.resetTopButton_Click);
		// 
		// topLabel
		// 
		this.topLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.topLabel.AutoSize = true;
		this.topLabel.Location = new System.Drawing.Point(174, 91);
		this.topLabel.Name = StringTable.GetString(-1394777100);
		this.topLabel.Size = new System.Drawing.Size(14, 13);
		this.topLabel.TabIndex = 165;
		this.topLabel.Text = StringTable.GetString(-1394791378);
		// 
		// applyLeftButton
		// 
		this.applyLeftButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.applyLeftButton.Location = new System.Drawing.Point(208, 57);
		this.applyLeftButton.Name = StringTable.GetString(-1394779111);
		this.applyLeftButton.Size = new System.Drawing.Size(64, 23);
		this.applyLeftButton.TabIndex = 0;
		this.applyLeftButton.Text = StringTable.GetString(-1394820623);
		this.applyLeftButton.UseVisualStyleBackColor = true;
		this.applyLeftButton.Click += new System.EventHandler(this.applyLeftButton_Click);
		// 
		// resetLeftButton
		// 
		this.resetLeftButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.resetLeftButton.Location = new System.Drawing.Point(364, 57);
		this.resetLeftButton.Name = StringTable.GetString(-1394778635);
		this.resetLeftButton.Size = new System.Drawing.Size(64, 23);
		this.resetLeftButton.TabIndex = 2;
		this.resetLeftButton.Text = StringTable.GetString(-1394778596);
		this.resetLeftButton.UseVisualStyleBackColor = true;
		this.resetLeftButton.Click += new System.EventHandler(this.resetLeftButton_Click);
		// 
		// leftLabel
		// 
		this.leftLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.leftLabel.AutoSize = true;
		this.leftLabel.Location = new System.Drawing.Point(174, 62);
		this.leftLabel.Name = StringTable.GetString(-1394777112);
		this.leftLabel.Size = new System.Drawing.Size(14, 13);
		this.leftLabel.TabIndex = 162;
		this.leftLabel.Text = StringTable.GetString(-1394791386);
		// 
		// footerStrip
		// 
		this.footerStrip.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
		this.footerStrip.SetLineColor(System.Drawing.Color.LightGray);
		this.footerStrip.Location = new System.Drawing.Point(6, 434);
		this.footerStrip.Name = StringTable.GetString(-1394775103);
		this.footerStrip.Size = new System.Drawing.Size(419, 23);
		this.footerStrip.TabIndex = 87;
		this.footerStrip.Text = StringTable.GetString(-1394775103);
		// 
		// ColorAdjustPanel
		// 
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
		this.Controls.Add(this.groupBox);
		this.Name = StringTable.GetString(-1394778656);
		this.Size = new System.Drawing.Size(435, 550);
		this.groupBox.ResumeLayout(false);
		this.groupBox.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.smoothnessNumeric)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.radiusNumeric)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.thicknessNumeric)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.bottomNumeric)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.spacingNumeric)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.paddingNumeric)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.rightNumeric)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.topNumeric)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.leftNumeric)).EndInit();
		this.ResumeLayout(false);
	}
	private System.Windows.Forms.GroupBox groupBox;
	private ColorStripControl footerStrip;
	private System.Windows.Forms.Label section1HeaderLabel;
	private ColorStripControl section1Strip;
	private System.Windows.Forms.NumericUpDown rightNumeric;
	private System.Windows.Forms.NumericUpDown topNumeric;
	private System.Windows.Forms.NumericUpDown leftNumeric;
	private System.Windows.Forms.Button applyRightButton;
	private System.Windows.Forms.Button resetRightButton;
	private System.Windows.Forms.Label rightLabel;
	private System.Windows.Forms.Button applyTopButton;
	private System.Windows.Forms.Button resetTopButton;
	private System.Windows.Forms.Label topLabel;
	private System.Windows.Forms.Button applyLeftButton;
	private System.Windows.Forms.Button resetLeftButton;
	private System.Windows.Forms.Label leftLabel;
	private System.Windows.Forms.Label section2HeaderLabel;
	private ColorStripControl section2Strip;
	private System.Windows.Forms.Label section3HeaderLabel;
	private ColorStripControl section3Strip;
	private System.Windows.Forms.Label paddingLabel;
	private System.Windows.Forms.Label spacingLabel;
	private System.Windows.Forms.Label bottomLabel;
	private System.Windows.Forms.NumericUpDown bottomNumeric;
	private System.Windows.Forms.NumericUpDown spacingNumeric;
	private System.Windows.Forms.NumericUpDown paddingNumeric;
	private System.Windows.Forms.Button resetSmoothnessButton;
	private System.Windows.Forms.Button resetRadiusButton;
	private System.Windows.Forms.Button resetThicknessButton;
	private System.Windows.Forms.Button applySmoothnessButton;
	private System.Windows.Forms.Button applyRadiusButton;
	private System.Windows.Forms.Button applyThicknessButton;
	private System.Windows.Forms.Label thicknessUnitLabel;
	private System.Windows.Forms.Label radiusUnitLabel;
	private System.Windows.Forms.Label smoothnessUnitLabel;
	private System.Windows.Forms.NumericUpDown smoothnessNumeric;
	private System.Windows.Forms.NumericUpDown radiusNumeric;
	private System.Windows.Forms.NumericUpDown thicknessNumeric;
	private System.Windows.Forms.Label smoothnessLabel;
	private System.Windows.Forms.Label radiusLabel;
	private System.Windows.Forms.Label thicknessLabel;
	private System.Windows.Forms.CheckBox closedCheckBox;
	private System.Windows.Forms.Panel accentMarker3;
	private System.Windows.Forms.Panel secondaryMarker3;
	private System.Windows.Forms.Panel primaryMarker3;
	private System.Windows.Forms.Panel accentMarker2;
	private System.Windows.Forms.Panel secondaryMarker2;
	private System.Windows.Forms.Panel primaryMarker2;
	private System.Windows.Forms.Panel accentMarker1;
	private System.Windows.Forms.Panel secondaryMarker1;
	private System.Windows.Forms.Panel primaryMarker1;
	
	#endregion
}
