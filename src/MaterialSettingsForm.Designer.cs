using SkiaSharp;

partial class MaterialSettingsForm
{
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        // Only the components container is disposed here; the child controls are released by
        // base.Dispose. Images assigned to the picture boxes are not disposed by this method.
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.panel_support = new System.Windows.Forms.GroupBox();
        this.btn_support = new System.Windows.Forms.Button();
        this.lbl_filename_or_name = new System.Windows.Forms.Label();
        this.btn_accept = new System.Windows.Forms.Button();
        this.pb_thumbnail = new System.Windows.Forms.PictureBox();
        this.btn_placement = new System.Windows.Forms.Button();
        this.nud_layer_index = new System.Windows.Forms.NumericUpDown();
        this.nud_max_layers = new System.Windows.Forms.NumericUpDown();
        this.label1 = new System.Windows.Forms.Label();
        this.label2 = new System.Windows.Forms.Label();
        this.cb_material = new System.Windows.Forms.ComboBox();
        this.label3 = new System.Windows.Forms.Label();
        this.label4 = new System.Windows.Forms.Label();
        this.nud_sort_index = new System.Windows.Forms.NumericUpDown();
        this.label5 = new System.Windows.Forms.Label();
        this.txt_material_name = new System.Windows.Forms.TextBox();
        this.tab_container = new System.Windows.Forms.TabControl();
        this.tab_general = new System.Windows.Forms.TabPage();
        this.btn_materials = new System.Windows.Forms.Button();
        this.panel_light_engine = new System.Windows.Forms.GroupBox();
        this.cb_compressed = new System.Windows.Forms.CheckBox();
        this.rd_layout_array_padded = new System.Windows.Forms.RadioButton();
        this.rd_layout_array = new System.Windows.Forms.RadioButton();
        this.rd_layout_single = new System.Windows.Forms.RadioButton();
        this.rd_layout_beamer = new System.Windows.Forms.RadioButton();
        this.label6 = new System.Windows.Forms.Label();
        this.panel_material = new System.Windows.Forms.GroupBox();
        this.cb_active = new System.Windows.Forms.CheckBox();
        this.pb_material = new System.Windows.Forms.PictureBox();
        this.label7 = new System.Windows.Forms.Label();
        this.label8 = new System.Windows.Forms.Label();
        this.label9 = new System.Windows.Forms.Label();
        this.label10 = new System.Windows.Forms.Label();
        this.label11 = new System.Windows.Forms.Label();
        this.nud_color_index = new System.Windows.Forms.NumericUpDown();
        this.label12 = new System.Windows.Forms.Label();
        this.nud_density = new System.Windows.Forms.NumericUpDown();
        this.tab_thumbnail = new System.Windows.Forms.TabPage();
        this.label13 = new System.Windows.Forms.Label();
        this.btn_layers = new System.Windows.Forms.Button();
        this.pb_icon = new System.Windows.Forms.PictureBox();
        this.panel_support.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pb_thumbnail)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.nud_layer_index)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.nud_max_layers)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.nud_sort_index)).BeginInit();
        this.tab_container.SuspendLayout();
        this.tab_general.SuspendLayout();
        this.panel_light_engine.SuspendLayout();
        this.panel_material.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pb_material)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.nud_color_index)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.nud_density)).BeginInit();
        this.tab_thumbnail.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pb_icon)).BeginInit();
        this.SuspendLayout();
        //
        // panel_support
        //
        this.panel_support.Controls.Add(this.btn_support);
        this.panel_support.Location = new System.Drawing.Point(6, 35);
        this.panel_support.Name = StringTable.Get(-1394777777);
        this.panel_support.Size = new System.Drawing.Size(543, 72);
        this.panel_support.TabIndex = 1;
        this.panel_support.TabStop = false;
        this.panel_support.Text = StringTable.Get(-1394843715);
        //
        // btn_support
        //
        this.btn_support.Location = new System.Drawing.Point(6, 29);
        this.btn_support.Name = StringTable.Get(-1394783788);
        this.btn_support.Size = new System.Drawing.Size(247, 23);
        this.btn_support.TabIndex = 1;
        this.btn_support.Text = StringTable.Get(-1394835940);
        this.btn_support.UseVisualStyleBackColor = true;
        //
        // lbl_filename_or_name
        //
        this.lbl_filename_or_name.Location = new System.Drawing.Point(182, 9);
        this.lbl_filename_or_name.Name = StringTable.Get(-1394777887);
        this.lbl_filename_or_name.Size = new System.Drawing.Size(386, 20);
        this.lbl_filename_or_name.TabIndex = 3;
        this.lbl_filename_or_name.Text = StringTable.Get(-1394775463);
        this.lbl_filename_or_name.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        this.lbl_filename_or_name.Click += new System.EventHandler(this.lbl_filename_or_name_Click);
        //
        // btn_accept
        //
        this.btn_accept.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.btn_accept.Location = new System.Drawing.Point(369, 389);
        this.btn_accept.Name = StringTable.Get(-1394783807);
        this.btn_accept.Size = new System.Drawing.Size(179, 23);
        this.btn_accept.TabIndex = 0;
        this.btn_accept.Text = StringTable.Get(-1394836855);
        this.btn_accept.UseVisualStyleBackColor = true;
        //
        // pb_thumbnail
        //
        this.pb_thumbnail.BackColor = System.Drawing.Color.White;
        this.pb_thumbnail.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.pb_thumbnail.Cursor = System.Windows.Forms.Cursors.Hand;
        this.pb_thumbnail.Location = new System.Drawing.Point(6, 113);
        this.pb_thumbnail.Name = StringTable.Get(-1394783833);
        this.pb_thumbnail.Size = new System.Drawing.Size(270, 233);
        this.pb_thumbnail.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pb_thumbnail.TabIndex = 2;
        this.pb_thumbnail.TabStop = false;
        //
        // btn_placement
        //
        this.btn_placement.Location = new System.Drawing.Point(364, 385);
        this.btn_placement.Name = StringTable.Get(-1394783842);
        this.btn_placement.Size = new System.Drawing.Size(187, 23);
        this.btn_placement.TabIndex = 3;
        this.btn_placement.Text = StringTable.Get(-1394813434);
        this.btn_placement.UseVisualStyleBackColor = true;
        //
        // nud_layer_index
        //
        this.nud_layer_index.Location = new System.Drawing.Point(175, 86);
        this.nud_layer_index.Maximum = new decimal(new int[] { 50, 0, 0, 0 });
        this.nud_layer_index.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
        this.nud_layer_index.Name = StringTable.Get(-1394781757);
        this.nud_layer_index.Size = new System.Drawing.Size(76, 20);
        this.nud_layer_index.TabIndex = 1;
        this.nud_layer_index.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.nud_layer_index.Value = new decimal(new int[] { 2, 0, 0, 0 });
        //
        // nud_max_layers
        //
        this.nud_max_layers.Location = new System.Drawing.Point(298, 86);
        this.nud_max_layers.Maximum = new decimal(new int[] { 50, 0, 0, 0 });
        this.nud_max_layers.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
        this.nud_max_layers.Name = StringTable.Get(-1394781720);
        this.nud_max_layers.Size = new System.Drawing.Size(76, 20);
        this.nud_max_layers.TabIndex = 2;
        this.nud_max_layers.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.nud_max_layers.Value = new decimal(new int[] { 2, 0, 0, 0 });
        //
        // label1
        //
        this.label1.AutoSize = true;
        this.label1.Location = new System.Drawing.Point(7, 88);
        this.label1.Name = StringTable.Get(-1394777284);
        this.label1.Size = new System.Drawing.Size(91, 13);
        this.label1.TabIndex = 4;
        this.label1.Text = StringTable.Get(-1394863354);
        //
        // label2
        //
        this.label2.AutoSize = true;
        this.label2.Location = new System.Drawing.Point(269, 89);
        this.label2.Name = StringTable.Get(-1394776787);
        this.label2.Size = new System.Drawing.Size(12, 13);
        this.label2.TabIndex = 5;
        this.label2.Text = StringTable.Get(-1394743472);
        //
        // cb_material
        //
        this.cb_material.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cb_material.FormattingEnabled = true;
        this.cb_material.Location = new System.Drawing.Point(176, 19);
        this.cb_material.Name = StringTable.Get(-1394783864);
        this.cb_material.Size = new System.Drawing.Size(298, 21);
        this.cb_material.TabIndex = 6;
        //
        // label3
        //
        this.label3.AutoSize = true;
        this.label3.Location = new System.Drawing.Point(8, 22);
        this.label3.Name = StringTable.Get(-1394776774);
        this.label3.Size = new System.Drawing.Size(44, 13);
        this.label3.TabIndex = 7;
        this.label3.Text = StringTable.Get(-1394783903);
        //
        // label4
        //
        this.label4.AutoSize = true;
        this.label4.Location = new System.Drawing.Point(8, 115);
        this.label4.Name = StringTable.Get(-1394777125);
        this.label4.Size = new System.Drawing.Size(105, 13);
        this.label4.TabIndex = 8;
        this.label4.Text = StringTable.Get(-1394846691);
        //
        // nud_sort_index
        //
        this.nud_sort_index.Location = new System.Drawing.Point(176, 113);
        this.nud_sort_index.Maximum = new decimal(new int[] { 50000, 0, 0, 0 });
        this.nud_sort_index.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
        this.nud_sort_index.Name = StringTable.Get(-1394783918);
        this.nud_sort_index.Size = new System.Drawing.Size(76, 20);
        this.nud_sort_index.TabIndex = 9;
        this.nud_sort_index.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.nud_sort_index.Value = new decimal(new int[] { 6000, 0, 0, 0 });
        //
        // label5
        //
        this.label5.AutoSize = true;
        this.label5.Location = new System.Drawing.Point(260, 115);
        this.label5.Name = StringTable.Get(-1394777112);
        this.label5.Size = new System.Drawing.Size(26, 13);
        this.label5.TabIndex = 10;
        this.label5.Text = StringTable.Get(-1394783950);
        //
        // txt_material_name
        //
        this.txt_material_name.Location = new System.Drawing.Point(176, 46);
        this.txt_material_name.Name = StringTable.Get(-1394783961);
        this.txt_material_name.Size = new System.Drawing.Size(298, 20);
        this.txt_material_name.TabIndex = 14;
        //
        // tab_container
        //
        this.tab_container.Controls.Add(this.tab_general);
        this.tab_container.Controls.Add(this.tab_thumbnail);
        this.tab_container.Location = new System.Drawing.Point(7, 22);
        this.tab_container.Name = StringTable.Get(-1394783970);
        this.tab_container.SelectedIndex = 0;
        this.tab_container.Size = new System.Drawing.Size(565, 444);
        this.tab_container.TabIndex = 4;
        //
        // tab_general
        //
        this.tab_general.Controls.Add(this.btn_materials);
        this.tab_general.Controls.Add(this.panel_light_engine);
        this.tab_general.Controls.Add(this.panel_material);
        this.tab_general.Controls.Add(this.btn_accept);
        this.tab_general.Location = new System.Drawing.Point(4, 22);
        this.tab_general.Name = StringTable.Get(-1394785928);
        this.tab_general.Padding = new System.Windows.Forms.Padding(3);
        this.tab_general.Size = new System.Drawing.Size(557, 418);
        this.tab_general.TabIndex = 0;
        this.tab_general.Text = StringTable.Get(-1394836855);
        this.tab_general.UseVisualStyleBackColor = true;
        //
        // btn_materials
        //
        this.btn_materials.Location = new System.Drawing.Point(402, 8);
        this.btn_materials.Name = StringTable.Get(-1394783988);
        this.btn_materials.Size = new System.Drawing.Size(146, 23);
        this.btn_materials.TabIndex = 17;
        this.btn_materials.Text = StringTable.Get(-1394804187);
        this.btn_materials.UseVisualStyleBackColor = true;
        //
        // panel_light_engine
        //
        this.panel_light_engine.Controls.Add(this.cb_compressed);
        this.panel_light_engine.Controls.Add(this.rd_layout_array_padded);
        this.panel_light_engine.Controls.Add(this.rd_layout_array);
        this.panel_light_engine.Controls.Add(this.rd_layout_single);
        this.panel_light_engine.Controls.Add(this.rd_layout_beamer);
        this.panel_light_engine.Controls.Add(this.label6);
        this.panel_light_engine.Controls.Add(this.nud_layer_index);
        this.panel_light_engine.Controls.Add(this.label2);
        this.panel_light_engine.Controls.Add(this.label1);
        this.panel_light_engine.Controls.Add(this.nud_max_layers);
        this.panel_light_engine.Location = new System.Drawing.Point(6, 240);
        this.panel_light_engine.Name = StringTable.Get(-1394774351);
        this.panel_light_engine.Size = new System.Drawing.Size(545, 143);
        this.panel_light_engine.TabIndex = 16;
        this.panel_light_engine.TabStop = false;
        this.panel_light_engine.Text = StringTable.Get(-1394863315);
        //
        // cb_compressed
        //
        this.cb_compressed.AutoSize = true;
        this.cb_compressed.Location = new System.Drawing.Point(174, 118);
        this.cb_compressed.Name = StringTable.Get(-1394690309);
        this.cb_compressed.Size = new System.Drawing.Size(96, 17);
        this.cb_compressed.TabIndex = 27;
        this.cb_compressed.Text = StringTable.Get(-1394841868);
        this.cb_compressed.UseVisualStyleBackColor = true;
        //
        // rd_layout_array_padded
        //
        this.rd_layout_array_padded.AutoSize = true;
        this.rd_layout_array_padded.Location = new System.Drawing.Point(304, 47);
        this.rd_layout_array_padded.Name = StringTable.Get(-1394690343);
        this.rd_layout_array_padded.Size = new System.Drawing.Size(126, 17);
        this.rd_layout_array_padded.TabIndex = 10;
        this.rd_layout_array_padded.Text = StringTable.Get(-1394857854);
        this.rd_layout_array_padded.UseVisualStyleBackColor = true;
        //
        // rd_layout_array
        //
        this.rd_layout_array.AutoSize = true;
        this.rd_layout_array.Location = new System.Drawing.Point(304, 24);
        this.rd_layout_array.Name = StringTable.Get(-1394780150);
        this.rd_layout_array.Size = new System.Drawing.Size(70, 17);
        this.rd_layout_array.TabIndex = 9;
        this.rd_layout_array.Text = StringTable.Get(-1394857839);
        this.rd_layout_array.UseVisualStyleBackColor = true;
        //
        // rd_layout_single
        //
        this.rd_layout_single.AutoSize = true;
        this.rd_layout_single.Location = new System.Drawing.Point(176, 49);
        this.rd_layout_single.Name = StringTable.Get(-1394779673);
        this.rd_layout_single.Size = new System.Drawing.Size(75, 17);
        this.rd_layout_single.TabIndex = 8;
        this.rd_layout_single.Text = StringTable.Get(-1394857863);
        this.rd_layout_single.UseVisualStyleBackColor = true;
        //
        // rd_layout_beamer
        //
        this.rd_layout_beamer.AutoSize = true;
        this.rd_layout_beamer.Checked = true;
        this.rd_layout_beamer.Location = new System.Drawing.Point(176, 26);
        this.rd_layout_beamer.Name = StringTable.Get(-1394779692);
        this.rd_layout_beamer.Size = new System.Drawing.Size(61, 17);
        this.rd_layout_beamer.TabIndex = 7;
        this.rd_layout_beamer.TabStop = true;
        this.rd_layout_beamer.Text = StringTable.Get(-1394814820);
        this.rd_layout_beamer.UseVisualStyleBackColor = true;
        //
        // label6
        //
        this.label6.AutoSize = true;
        this.label6.Location = new System.Drawing.Point(8, 26);
        this.label6.Name = StringTable.Get(-1394777100);
        this.label6.Size = new System.Drawing.Size(87, 13);
        this.label6.TabIndex = 6;
        this.label6.Text = StringTable.Get(-1394857555);
        //
        // panel_material
        //
        this.panel_material.Controls.Add(this.cb_active);
        this.panel_material.Controls.Add(this.pb_material);
        this.panel_material.Controls.Add(this.label7);
        this.panel_material.Controls.Add(this.label8);
        this.panel_material.Controls.Add(this.label9);
        this.panel_material.Controls.Add(this.label10);
        this.panel_material.Controls.Add(this.label11);
        this.panel_material.Controls.Add(this.nud_color_index);
        this.panel_material.Controls.Add(this.label12);
        this.panel_material.Controls.Add(this.nud_density);
        this.panel_material.Controls.Add(this.cb_material);
        this.panel_material.Controls.Add(this.txt_material_name);
        this.panel_material.Controls.Add(this.label5);
        this.panel_material.Controls.Add(this.label3);
        this.panel_material.Controls.Add(this.nud_sort_index);
        this.panel_material.Controls.Add(this.label4);
        this.panel_material.Location = new System.Drawing.Point(9, 34);
        this.panel_material.Name = StringTable.Get(-1394777559);
        this.panel_material.Size = new System.Drawing.Size(539, 200);
        this.panel_material.TabIndex = 15;
        this.panel_material.TabStop = false;
        this.panel_material.Text = StringTable.Get(-1394783903);
        //
        // cb_active
        //
        this.cb_active.AutoSize = true;
        this.cb_active.Location = new System.Drawing.Point(176, 81);
        this.cb_active.Name = StringTable.Get(-1394690378);
        this.cb_active.Size = new System.Drawing.Size(83, 17);
        this.cb_active.TabIndex = 26;
        this.cb_active.Text = StringTable.Get(-1394847744);
        this.cb_active.UseVisualStyleBackColor = true;
        //
        // pb_material
        //
        this.pb_material.Location = new System.Drawing.Point(482, 16);
        this.pb_material.Name = StringTable.Get(-1394690388);
        this.pb_material.Size = new System.Drawing.Size(51, 50);
        this.pb_material.TabIndex = 25;
        this.pb_material.TabStop = false;
        //
        // label7
        //
        this.label7.AutoSize = true;
        this.label7.Location = new System.Drawing.Point(190, 167);
        this.label7.Name = StringTable.Get(-1394775221);
        this.label7.Size = new System.Drawing.Size(18, 13);
        this.label7.TabIndex = 24;
        this.label7.Text = StringTable.Get(-1394781365);
        //
        // label8
        //
        this.label8.AutoSize = true;
        this.label8.Location = new System.Drawing.Point(190, 141);
        this.label8.Name = StringTable.Get(-1394775847);
        this.label8.Size = new System.Drawing.Size(18, 13);
        this.label8.TabIndex = 23;
        this.label8.Text = StringTable.Get(-1394781365);
        //
        // label9
        //
        this.label9.AutoSize = true;
        this.label9.Location = new System.Drawing.Point(8, 167);
        this.label9.Name = StringTable.Get(-1394775235);
        this.label9.Size = new System.Drawing.Size(49, 13);
        this.label9.TabIndex = 20;
        this.label9.Text = StringTable.Get(-1394839602);
        //
        // label10
        //
        this.label10.AutoSize = true;
        this.label10.Location = new System.Drawing.Point(8, 141);
        this.label10.Name = StringTable.Get(-1394774121);
        this.label10.Size = new System.Drawing.Size(96, 13);
        this.label10.TabIndex = 19;
        this.label10.Text = StringTable.Get(-1394851863);
        //
        // label11
        //
        this.label11.AutoSize = true;
        this.label11.Location = new System.Drawing.Point(298, 167);
        this.label11.Name = StringTable.Get(-1394774118);
        this.label11.Size = new System.Drawing.Size(26, 13);
        this.label11.TabIndex = 18;
        this.label11.Text = StringTable.Get(-1394783950);
        //
        // nud_color_index
        //
        this.nud_color_index.Location = new System.Drawing.Point(214, 165);
        this.nud_color_index.Maximum = new decimal(new int[] { 50000, 0, 0, 0 });
        this.nud_color_index.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
        this.nud_color_index.Name = StringTable.Get(-1394690429);
        this.nud_color_index.Size = new System.Drawing.Size(76, 20);
        this.nud_color_index.TabIndex = 17;
        this.nud_color_index.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.nud_color_index.Value = new decimal(new int[] { 250, 0, 0, 0 });
        //
        // label12
        //
        this.label12.AutoSize = true;
        this.label12.Location = new System.Drawing.Point(298, 141);
        this.label12.Name = StringTable.Get(-1394777889);
        this.label12.Size = new System.Drawing.Size(26, 13);
        this.label12.TabIndex = 16;
        this.label12.Text = StringTable.Get(-1394783950);
        //
        // nud_density
        //
        this.nud_density.Location = new System.Drawing.Point(214, 139);
        this.nud_density.Maximum = new decimal(new int[] { 50000, 0, 0, 0 });
        this.nud_density.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
        this.nud_density.Name = StringTable.Get(-1394690453);
        this.nud_density.Size = new System.Drawing.Size(76, 20);
        this.nud_density.TabIndex = 15;
        this.nud_density.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.nud_density.Value = new decimal(new int[] { 3000, 0, 0, 0 });
        //
        // tab_thumbnail
        //
        this.tab_thumbnail.Controls.Add(this.label13);
        this.tab_thumbnail.Controls.Add(this.btn_layers);
        this.tab_thumbnail.Controls.Add(this.pb_icon);
        this.tab_thumbnail.Controls.Add(this.btn_placement);
        this.tab_thumbnail.Controls.Add(this.panel_support);
        this.tab_thumbnail.Controls.Add(this.pb_thumbnail);
        this.tab_thumbnail.Location = new System.Drawing.Point(4, 22);
        this.tab_thumbnail.Name = StringTable.Get(-1394782295);
        this.tab_thumbnail.Padding = new System.Windows.Forms.Padding(3);
        this.tab_thumbnail.Size = new System.Drawing.Size(557, 418);
        this.tab_thumbnail.TabIndex = 1;
        this.tab_thumbnail.Text = StringTable.Get(-1394817872);
        this.tab_thumbnail.UseVisualStyleBackColor = true;
        //
        // label13
        //
        this.label13.Location = new System.Drawing.Point(162, 349);
        this.label13.Name = StringTable.Get(-1394775861);
        this.label13.Size = new System.Drawing.Size(386, 20);
        this.label13.TabIndex = 19;
        this.label13.Text = StringTable.Get(-1394812357);
        this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        //
        // btn_layers
        //
        this.btn_layers.Location = new System.Drawing.Point(402, 9);
        this.btn_layers.Name = StringTable.Get(-1394690506);
        this.btn_layers.Size = new System.Drawing.Size(146, 23);
        this.btn_layers.TabIndex = 18;
        this.btn_layers.Text = StringTable.Get(-1394804187);
        this.btn_layers.UseVisualStyleBackColor = true;
        //
        // pb_icon
        //
        this.pb_icon.BackColor = System.Drawing.Color.White;
        this.pb_icon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.pb_icon.Cursor = System.Windows.Forms.Cursors.Hand;
        this.pb_icon.Location = new System.Drawing.Point(292, 113);
        this.pb_icon.Name = StringTable.Get(-1394690524);
        this.pb_icon.Size = new System.Drawing.Size(256, 233);
        this.pb_icon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pb_icon.TabIndex = 3;
        this.pb_icon.TabStop = false;
        //
        // MaterialSettingsForm
        //
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(580, 474);
        this.Controls.Add(this.lbl_filename_or_name);
        this.Controls.Add(this.tab_container);
        this.Name = StringTable.Get(-1394690529);
        this.Text = StringTable.Get(-1394690546);
        this.panel_support.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.pb_thumbnail)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.nud_layer_index)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.nud_max_layers)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.nud_sort_index)).EndInit();
        this.tab_container.ResumeLayout(false);
        this.tab_general.ResumeLayout(false);
        this.panel_light_engine.ResumeLayout(false);
        this.panel_light_engine.PerformLayout();
        this.panel_material.ResumeLayout(false);
        this.panel_material.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pb_material)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.nud_color_index)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.nud_density)).EndInit();
        this.tab_thumbnail.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.pb_icon)).EndInit();
        this.ResumeLayout(false);
    }

    #endregion

    /// <summary>
    /// Sort index, color index and density each accept 2 to 50000, while layer index and max layers
    /// accept 2 to 50. ControlHelper.SetValue receives any value outside those ranges.
    /// </summary>
    private System.Windows.Forms.Button btn_accept;
    private System.Windows.Forms.GroupBox panel_support;
    private System.Windows.Forms.Label lbl_filename_or_name;
    private System.Windows.Forms.Button btn_support;
    private System.Windows.Forms.PictureBox pb_thumbnail;
    private System.Windows.Forms.Button btn_placement;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.NumericUpDown nud_sort_index;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.ComboBox cb_material;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.NumericUpDown nud_max_layers;
    private System.Windows.Forms.NumericUpDown nud_layer_index;
    private System.Windows.Forms.TextBox txt_material_name;
    private System.Windows.Forms.TabControl tab_container;
    private System.Windows.Forms.TabPage tab_general;
    private System.Windows.Forms.TabPage tab_thumbnail;
    private System.Windows.Forms.GroupBox panel_material;
    private System.Windows.Forms.Label label7;
    private System.Windows.Forms.Label label8;
    private System.Windows.Forms.Label label9;
    private System.Windows.Forms.Label label10;
    private System.Windows.Forms.Label label11;
    private System.Windows.Forms.NumericUpDown nud_color_index;
    private System.Windows.Forms.Label label12;
    private System.Windows.Forms.NumericUpDown nud_density;
    private System.Windows.Forms.PictureBox pb_material;
    private System.Windows.Forms.GroupBox panel_light_engine;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.RadioButton rd_layout_array_padded;
    private System.Windows.Forms.RadioButton rd_layout_array;
    private System.Windows.Forms.RadioButton rd_layout_single;
    private System.Windows.Forms.RadioButton rd_layout_beamer;
    private System.Windows.Forms.CheckBox cb_active;
    private System.Windows.Forms.Button btn_materials;
    private System.Windows.Forms.Button btn_layers;
    private System.Windows.Forms.PictureBox pb_icon;
    private System.Windows.Forms.CheckBox cb_compressed;
    private System.Windows.Forms.Label label13;
}
