/*
 * Shows a fixed-size tabbed dialog whose first tab sets a column count and a row count, and whose
 * second and third tabs each hold a grid of numeric cells sized from those counts. DecimalValues
 * fills one grid with two-decimal cells and ByteValues fills the other with 0–255 cells. Both read
 * and write their grid as one string of entries joined by the same separator. The column and row
 * counts must be set before either value string, because assigning a value string rebuilds the
 * grid from the current counts. Button clicks are exposed as events, and the explicit IFormHost
 * members forward to the base form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

public sealed class PageGridForm : FormBase, IPageGrid, IInteractive, IFormHost
{
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ToolTip tipr;
    private System.Windows.Forms.Button button1;
    private System.Windows.Forms.Button button2;
    private System.Windows.Forms.TabControl tabControl;
    private System.Windows.Forms.Button btn_BasicSettings;
    private System.Windows.Forms.Label lbl_numOfProjectY;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.NumericUpDown num_numOfProjectY;
    private System.Windows.Forms.NumericUpDown num_numOfProjectX;
    private System.Windows.Forms.TabPage tabPage2;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.Button btn_AdSettings;
    private System.Windows.Forms.PictureBox picLogo;
    private System.Windows.Forms.TabPage tabPage3;
    private System.Windows.Forms.Button btnCheckVersion;
    private System.Windows.Forms.Button btn_clearAll;
    private System.Windows.Forms.Label label9;
    private System.Windows.Forms.Panel panel4;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.TabPage tabPage4;
    private System.Windows.Forms.Button btn_enterProject;
    private System.Windows.Forms.Button btn_ArrayLayout;
    private System.Windows.Forms.Label label8;
    private System.Windows.Forms.Label label11;
    private System.Windows.Forms.Panel panel5;
    private System.Windows.Forms.TabPage tabPage5;
    private System.Windows.Forms.Button btnConfirmMapping;
    private System.Windows.Forms.Label label17;
    private Button button3;
    private Button btn_selectRearLayers;

    #region Initialization
    /// <summary>
    /// Tab titles at indices 1 to 3 are replaced after InitializeComponent with a shared prefix and
    /// a per-tab suffix; index 0 keeps its designer text.
    /// </summary>
    public PageGridForm()
    {
        InitializeComponent();
        ControlHelper.LocalizeForm(this, null);

        ((TabPage)(this.tabControl.TabPages[1])).Text = ResourceStrings.LayersTabTitle() + StringTable.lkx(-1394698926);
        ((TabPage)(this.tabControl.TabPages[2])).Text = ResourceStrings.LayersTabTitle() + StringTable.lkx(-1394698919);
        ((TabPage)(this.tabControl.TabPages[3])).Text = ResourceStrings.LayersTabTitle() + StringTable.lkx(-1394698944);

        picLogo.Image = (Image)ControlHelper.ToBitmap2(AppHost.GetNavigator().LoadBitmap(StringTable.lkx(-1394698953)));
        picLogo.SizeMode = PictureBoxSizeMode.StretchImage;
    }

    /// <summary>
    /// Reads and writes the first-tab spinner, which the designer limits to 3–20 with a default of
    /// 8, so the grid layout below never divides by zero.
    /// </summary>
    public int ColumnCount
    {
        get
        {
            return (int)num_numOfProjectX.Value;
        }
        set
        {
            ControlHelper.SetNumericValue(num_numOfProjectX, value);
        }
    }

    public int RowCount
    {
        get
        {
            return (int)num_numOfProjectY.Value;
        }
        set
        {
            ControlHelper.SetNumericValue(num_numOfProjectY, value);
        }
    }
    #endregion

    #region Public Propoerties
    /// <summary>
    /// Returns one entry per cell in panel4's control order, each followed by the separator, so the
    /// string ends with a separator. The cast assumes panel4 holds only the NumericUpDown cells
    /// that the setter adds.
    /// </summary>
    public string DecimalValues
    {
        get
        {
            var strRetVal = string.Empty;
            foreach (Control control in this.panel4.Controls)
            {
                NumericUpDown numeric = (NumericUpDown)control;
                strRetVal += numeric.Value.ToString(StringTable.lkx(-1394825658)) + StringTable.lkx(-1394821076);
            }
            return strRetVal;
        }
        // Clears and rebuilds every cell, then copies entries in order onto the new cells. Extra
        // entries are ignored and missing ones leave the default 6. An empty string keeps all
        // defaults, and a non-numeric entry makes decimal.Parse throw partway through the copy.
        set
        {
            this.panel4.Controls.Clear();
            var columns = ColumnCount;
            var rows = RowCount;
            var margin = 5;
            var height = this.panel4.Height - 2 * margin;
            var index = 0;
            // Example: panel4 is 625×404, so with 8 columns and 6 rows the height is 394/6 =
            // 65.67, which rounds to 66, and the width is 615/8 = 76.875, which rounds to 77. The
            // floors of 26 and 54 keep the cells large enough for the 48×20 spinner.
            int cellHeight = Convert.ToInt16((float)height / (float)rows);
            int cellWidth = Convert.ToInt16((float)(this.panel4.Width - 2 * margin) / (float)columns);
            cellHeight = Math.Max(cellHeight, 26);
            cellWidth = Math.Max(cellWidth, 54);
            // The height is recomputed from the rounded cell size so that row 0 is placed at the
            // bottom. Rows then climb upward, and a grid taller than the panel falls back on
            // AutoScroll.
            height = cellHeight * rows + 2 * margin;
            for (var i = 0; i < rows; i++)
            {
                for (var j = 0; j < columns; j++)
                {
                    var x = margin + j * cellWidth;
                    var y = height + margin - i * cellHeight - 20;
                    // With the numbers above, cell (0,0) gets x = 5 + 38 − 24 = 19 and y = 406 + 5
                    // − 20 − 33 + 10 = 368, which centres the spinner in its cell.
                    x += Convert.ToInt16(cellWidth / 2f) - 24;
                    y = y - Convert.ToInt16(cellHeight / 2f) + 10;
                    // Value is assigned after Text in the initializer, so each cell starts at 6
                    // whatever the index text set.
                    NumericUpDown ctrl = new NumericUpDown
                    {
                        Location = new Point(x, y),
                        Name = StringTable.lkx(-1394698961),
                        DecimalPlaces = 2,
                        Size = new Size(48, 20),
                        Text = index.ToString(),
                        TextAlign = HorizontalAlignment.Center,
                        Value = 6
                    };
                    // Highlights the first cell, the first entry of the string, which sits at
                    // bottom-left.
                    if (i == 0 && j == 0)
                    {
                        ctrl.BackColor = Color.LightSteelBlue;
                    }
                    this.panel4.Controls.Add(ctrl);
                    index++;
                }
            }
            var array = value.Split(new string[] { StringTable.lkx(-1394821076) }, StringSplitOptions.RemoveEmptyEntries);
            if (array.Length != 0)
            {
                for (var k = 0; k < array.Length; k++)
                {
                    if (this.panel4.Controls.Count > k)
                    {
                        ControlHelper.SetNumericValue((NumericUpDown)this.panel4.Controls[k], decimal.Parse(array[k]));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Works like DecimalValues over panel5, with whole-number cells.
    /// </summary>
    public string ByteValues
    {
        get
        {
            var strRetVal = string.Empty;
            foreach (Control control in this.panel5.Controls)
            {
                NumericUpDown numeric = (NumericUpDown)control;
                strRetVal += numeric.Value.ToString(StringTable.lkx(-1394807213)) + StringTable.lkx(-1394821076);
            }
            return strRetVal;
        }
        // Builds the same bottom-up grid as DecimalValues, with each cell limited to 0–255 and
        // defaulting to 255 when the string has no entry for it.
        set
        {
            this.panel5.Controls.Clear();
            var columns = ColumnCount;
            var rows = RowCount;
            var margin = 5;
            var height = this.panel4.Height - 2 * margin;
            var index = 0;
            int cellHeight = Convert.ToInt16((float)height / (float)rows);
            int cellWidth = Convert.ToInt16((float)(this.panel4.Width - 2 * margin) / (float)columns);
            cellHeight = Math.Max(cellHeight, 26);
            cellWidth = Math.Max(cellWidth, 54);
            height = cellHeight * rows + 2 * margin;
            for (var i = 0; i < rows; i++)
            {
                for (var j = 0; j < columns; j++)
                {
                    var x = margin + j * cellWidth;
                    var y = height + margin - i * cellHeight - 20;
                    x += Convert.ToInt16(cellWidth / 2f) - 24;
                    y = y - Convert.ToInt16(cellHeight / 2f) + 10;
                    NumericUpDown ctrl = new NumericUpDown
                    {
                        DecimalPlaces = 0,
                        Location = new Point(x, y),
                        Name = StringTable.lkx(-1394698961),
                        Size = new Size(48, 20),
                        Text = index.ToString(),
                        TextAlign = HorizontalAlignment.Center,
                        Minimum = 0,
                        Maximum = 255,
                        Value = 255
                    };
                    if (i == 0 && j == 0)
                    {
                        ctrl.BackColor = Color.LightSteelBlue;
                    }
                    this.panel5.Controls.Add(ctrl);
                    index++;
                }
            }
            var array = value.Split(new string[] { StringTable.lkx(-1394821076) }, StringSplitOptions.RemoveEmptyEntries);
            if (array.Length != 0)
            {
                for (var k = 0; k < array.Length; k++)
                {
                    if (this.panel5.Controls.Count > k)
                    {
                        ControlHelper.SetNumericValue((NumericUpDown)this.panel5.Controls[k], decimal.Parse(array[k]));
                    }
                }
            }
        }
    }
    #endregion

    #region client events
    /// <summary>
    /// Each event forwards its handlers to a button's Click, so the sender is that button. Both
    /// grid tabs carry a pair of buttons with matching captions: btnCheckVersion/btn_enterProject
    /// and button3/btn_selectRearLayers.
    /// </summary>
    public event EventHandler BytesLoadClicked
    {
        add
        {
            this.btn_enterProject.Click += value;
        }
        remove
        {
            this.btn_enterProject.Click -= value;
        }
    }
    public event EventHandler ValuesLeftClicked
    {
        add
        {
            this.btnCheckVersion.Click += value;
        }
        remove
        {
            this.btnCheckVersion.Click -= value;
        }
    }
    public event EventHandler BytesSecondClicked
    {
        add
        {
            this.btn_selectRearLayers.Click += value;
        }
        remove
        {
            this.btn_selectRearLayers.Click -= value;
        }
    }
    public event EventHandler ValuesSecondClicked
    {
        add
        {
            this.button3.Click += value;
        }
        remove
        {
            this.button3.Click -= value;
        }
    }
    public event EventHandler BytesSaveClicked
    {
        add
        {
            this.btn_ArrayLayout.Click += value;
        }
        remove
        {
            this.btn_ArrayLayout.Click -= value;
        }
    }
    public event EventHandler ValuesRightClicked
    {
        add
        {
            this.btn_clearAll.Click += value;
        }
        remove
        {
            this.btn_clearAll.Click -= value;
        }
    }
    public event EventHandler ExtraClicked
    {
        add
        {
            this.btn_AdSettings.Click += value;
        }
        remove
        {
            this.btn_AdSettings.Click -= value;
        }
    }
    public event EventHandler ThirdActionClicked
    {
        add
        {
            this.btnConfirmMapping.Click += value;
        }
        remove
        {
            this.btnConfirmMapping.Click -= value;
        }
    }
    public event EventHandler Tab1ActionClicked
    {
        add
        {
            this.btn_BasicSettings.Click += value;
        }
        remove
        {
            this.btn_BasicSettings.Click -= value;
        }
    }
    #endregion

    #region Windows Form Designer generated code
    /// <summary>
    /// Disposing components also releases the ToolTip that is registered with it in
    /// InitializeComponent.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageGridForm));
        this.tipr = new System.Windows.Forms.ToolTip(this.components);
        this.button1 = new System.Windows.Forms.Button();
        this.button2 = new System.Windows.Forms.Button();
        this.tabControl = new System.Windows.Forms.TabControl();
        this.btn_BasicSettings = new System.Windows.Forms.Button();
        this.lbl_numOfProjectY = new System.Windows.Forms.Label();
        this.label3 = new System.Windows.Forms.Label();
        this.num_numOfProjectY = new System.Windows.Forms.NumericUpDown();
        this.num_numOfProjectX = new System.Windows.Forms.NumericUpDown();
        this.tabPage2 = new System.Windows.Forms.TabPage();
        this.label4 = new System.Windows.Forms.Label();
        this.btn_AdSettings = new System.Windows.Forms.Button();
        this.picLogo = new System.Windows.Forms.PictureBox();
        this.tabPage3 = new System.Windows.Forms.TabPage();
        this.button3 = new System.Windows.Forms.Button();
        this.btnCheckVersion = new System.Windows.Forms.Button();
        this.btn_clearAll = new System.Windows.Forms.Button();
        this.label9 = new System.Windows.Forms.Label();
        this.panel4 = new System.Windows.Forms.Panel();
        this.label5 = new System.Windows.Forms.Label();
        this.tabPage4 = new System.Windows.Forms.TabPage();
        this.btn_selectRearLayers = new System.Windows.Forms.Button();
        this.btn_enterProject = new System.Windows.Forms.Button();
        this.btn_ArrayLayout = new System.Windows.Forms.Button();
        this.label8 = new System.Windows.Forms.Label();
        this.label11 = new System.Windows.Forms.Label();
        this.panel5 = new System.Windows.Forms.Panel();
        this.tabPage5 = new System.Windows.Forms.TabPage();
        this.btnConfirmMapping = new System.Windows.Forms.Button();
        this.label17 = new System.Windows.Forms.Label();
        this.tabControl.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.num_numOfProjectY)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.num_numOfProjectX)).BeginInit();
        this.tabPage2.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
        this.tabPage3.SuspendLayout();
        this.tabPage4.SuspendLayout();
        this.tabPage5.SuspendLayout();
        this.SuspendLayout();
        // 
        // button1
        // 
        this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.button1.Location = new System.Drawing.Point(504, 582);
        this.button1.Name = StringTable.lkx(-1394776816);
        this.button1.Size = new System.Drawing.Size(140, 23);
        this.button1.TabIndex = 1;
        this.button1.Text = StringTable.lkx(-1394838652);
        this.button1.UseVisualStyleBackColor = true;
        // 
        // button2
        // 
        this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.button2.Location = new System.Drawing.Point(358, 582);
        this.button2.Name = StringTable.lkx(-1394776749);
        this.button2.Size = new System.Drawing.Size(140, 23);
        this.button2.TabIndex = 124;
        this.button2.Text = StringTable.lkx(-1394811690);
        this.button2.UseVisualStyleBackColor = true;
        // 
        // tabControl
        // 
        this.tabControl.Controls.Add(this.tabPage2);
        this.tabControl.Controls.Add(this.tabPage3);
        this.tabControl.Controls.Add(this.tabPage4);
        this.tabControl.Controls.Add(this.tabPage5);
        this.tabControl.Dock = System.Windows.Forms.DockStyle.Top;
        this.tabControl.Location = new System.Drawing.Point(0, 0);
        this.tabControl.Name = StringTable.lkx(-1394783970);
        this.tabControl.SelectedIndex = 0;
        this.tabControl.Size = new System.Drawing.Size(648, 576);
        this.tabControl.TabIndex = 125;
        // 
        // btn_BasicSettings
        // 
        this.btn_BasicSettings.Location = new System.Drawing.Point(326, 110);
        this.btn_BasicSettings.Name = StringTable.lkx(-1394698991);
        this.btn_BasicSettings.Size = new System.Drawing.Size(300, 23);
        this.btn_BasicSettings.TabIndex = 150;
        this.btn_BasicSettings.Text = StringTable.lkx(-1394844129);
        this.btn_BasicSettings.UseVisualStyleBackColor = true;
        // 
        // lbl_numOfProjectY
        // 
        this.lbl_numOfProjectY.AutoSize = true;
        this.lbl_numOfProjectY.Location = new System.Drawing.Point(22, 115);
        this.lbl_numOfProjectY.Name = StringTable.lkx(-1394774118);
        this.lbl_numOfProjectY.Size = new System.Drawing.Size(124, 13);
        this.lbl_numOfProjectY.TabIndex = 149;
        this.lbl_numOfProjectY.Text = StringTable.lkx(-1394866276);
        // 
        // label3
        // 
        this.label3.AutoSize = true;
        this.label3.Location = new System.Drawing.Point(241, 115);
        this.label3.Name = StringTable.lkx(-1394777889);
        this.label3.Size = new System.Drawing.Size(12, 13);
        this.label3.TabIndex = 148;
        this.label3.Text = StringTable.lkx(-1394743472);
        // 
        // num_numOfProjectY
        // 
        this.num_numOfProjectY.Location = new System.Drawing.Point(259, 113);
        this.num_numOfProjectY.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
        this.num_numOfProjectY.Minimum = new decimal(new int[] {
            3,
            0,
            0,
            0});
        this.num_numOfProjectY.Name = StringTable.lkx(-1394699530);
        this.num_numOfProjectY.Size = new System.Drawing.Size(49, 20);
        this.num_numOfProjectY.TabIndex = 147;
        this.num_numOfProjectY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.num_numOfProjectY.Value = new decimal(new int[] {
            6,
            0,
            0,
            0});
        // 
        // num_numOfProjectX
        // 
        this.num_numOfProjectX.Location = new System.Drawing.Point(186, 113);
        this.num_numOfProjectX.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
        this.num_numOfProjectX.Minimum = new decimal(new int[] {
            3,
            0,
            0,
            0});
        this.num_numOfProjectX.Name = StringTable.lkx(-1394689144);
        this.num_numOfProjectX.Size = new System.Drawing.Size(49, 20);
        this.num_numOfProjectX.TabIndex = 146;
        this.num_numOfProjectX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.num_numOfProjectX.Value = new decimal(new int[] {
            8,
            0,
            0,
            0});
        // 
        // tabPage2
        // 
        this.tabPage2.Controls.Add(this.btn_BasicSettings);
        this.tabPage2.Controls.Add(this.label4);
        this.tabPage2.Controls.Add(this.btn_AdSettings);
        this.tabPage2.Controls.Add(this.lbl_numOfProjectY);
        this.tabPage2.Controls.Add(this.picLogo);
        this.tabPage2.Controls.Add(this.label3);
        this.tabPage2.Controls.Add(this.num_numOfProjectX);
        this.tabPage2.Controls.Add(this.num_numOfProjectY);
        this.tabPage2.Location = new System.Drawing.Point(4, 22);
        this.tabPage2.Name = StringTable.lkx(-1394782295);
        this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
        this.tabPage2.Size = new System.Drawing.Size(640, 550);
        this.tabPage2.TabIndex = 1;
        this.tabPage2.Text = StringTable.lkx(-1394699551);
        this.tabPage2.UseVisualStyleBackColor = true;
        // 
        // label4
        // 
        this.label4.Location = new System.Drawing.Point(8, 13);
        this.label4.Name = StringTable.lkx(-1394776774);
        this.label4.Size = new System.Drawing.Size(619, 94);
        this.label4.TabIndex = 146;
        this.label4.Text = StringTable.lkx(-1394862805);
        // 
        // btn_AdSettings
        // 
        this.btn_AdSettings.Location = new System.Drawing.Point(326, 139);
        this.btn_AdSettings.Name = StringTable.lkx(-1394699560);
        this.btn_AdSettings.Size = new System.Drawing.Size(300, 23);
        this.btn_AdSettings.TabIndex = 144;
        this.btn_AdSettings.Text = StringTable.lkx(-1394853636);
        this.btn_AdSettings.UseVisualStyleBackColor = true;
        // 
        // picLogo
        // 
        this.picLogo.Location = new System.Drawing.Point(6, 168);
        this.picLogo.Name = StringTable.lkx(-1394698778);
        this.picLogo.Size = new System.Drawing.Size(620, 356);
        this.picLogo.TabIndex = 145;
        this.picLogo.TabStop = false;
        // 
        // tabPage3
        // 
        this.tabPage3.Controls.Add(this.button3);
        this.tabPage3.Controls.Add(this.btnCheckVersion);
        this.tabPage3.Controls.Add(this.btn_clearAll);
        this.tabPage3.Controls.Add(this.label9);
        this.tabPage3.Controls.Add(this.panel4);
        this.tabPage3.Controls.Add(this.label5);
        this.tabPage3.Location = new System.Drawing.Point(4, 22);
        this.tabPage3.Name = StringTable.lkx(-1394783070);
        this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
        this.tabPage3.Size = new System.Drawing.Size(640, 550);
        this.tabPage3.TabIndex = 2;
        this.tabPage3.Text = StringTable.lkx(-1394699600);
        this.tabPage3.UseVisualStyleBackColor = true;
        // 
        // button3
        // 
        this.button3.Location = new System.Drawing.Point(150, 80);
        this.button3.Name = StringTable.lkx(-1394699625);
        this.button3.Size = new System.Drawing.Size(141, 23);
        this.button3.TabIndex = 152;
        this.button3.Text = StringTable.lkx(-1394812635);
        this.button3.UseVisualStyleBackColor = true;
        // 
        // btnCheckVersion
        // 
        this.btnCheckVersion.Location = new System.Drawing.Point(3, 80);
        this.btnCheckVersion.Name = StringTable.lkx(-1394699664);
        this.btnCheckVersion.Size = new System.Drawing.Size(141, 23);
        this.btnCheckVersion.TabIndex = 151;
        this.btnCheckVersion.Text = StringTable.lkx(-1394812233);
        this.btnCheckVersion.UseVisualStyleBackColor = true;
        // 
        // btn_clearAll
        // 
        this.btn_clearAll.Location = new System.Drawing.Point(446, 80);
        this.btn_clearAll.Name = StringTable.lkx(-1394699666);
        this.btn_clearAll.Size = new System.Drawing.Size(186, 23);
        this.btn_clearAll.TabIndex = 150;
        this.btn_clearAll.Text = StringTable.lkx(-1394853705);
        this.btn_clearAll.UseVisualStyleBackColor = true;
        // 
        // label9
        // 
        this.label9.AutoSize = true;
        this.label9.Location = new System.Drawing.Point(3, 513);
        this.label9.Name = StringTable.lkx(-1394783247);
        this.label9.Size = new System.Drawing.Size(34, 13);
        this.label9.TabIndex = 149;
        this.label9.Text = StringTable.lkx(-1394867217);
        // 
        // panel4
        // 
        this.panel4.AutoScroll = true;
        this.panel4.BackColor = System.Drawing.Color.Azure;
        this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.panel4.Location = new System.Drawing.Point(4, 106);
        this.panel4.Name = StringTable.lkx(-1394699710);
        this.panel4.Size = new System.Drawing.Size(625, 404);
        this.panel4.TabIndex = 148;
        // 
        // label5
        // 
        this.label5.Location = new System.Drawing.Point(7, 7);
        this.label5.Name = StringTable.lkx(-1394777125);
        this.label5.Size = new System.Drawing.Size(619, 76);
        this.label5.TabIndex = 147;
        this.label5.Text = StringTable.lkx(-1394862843);
        // 
        // tabPage4
        // 
        this.tabPage4.Controls.Add(this.btn_selectRearLayers);
        this.tabPage4.Controls.Add(this.btn_enterProject);
        this.tabPage4.Controls.Add(this.btn_ArrayLayout);
        this.tabPage4.Controls.Add(this.label8);
        this.tabPage4.Controls.Add(this.label11);
        this.tabPage4.Controls.Add(this.panel5);
        this.tabPage4.Location = new System.Drawing.Point(4, 22);
        this.tabPage4.Name = StringTable.lkx(-1394782888);
        this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
        this.tabPage4.Size = new System.Drawing.Size(640, 550);
        this.tabPage4.TabIndex = 3;
        this.tabPage4.Text = StringTable.lkx(-1394699723);
        this.tabPage4.UseVisualStyleBackColor = true;
        // 
        // btn_selectRearLayers
        // 
        this.btn_selectRearLayers.Location = new System.Drawing.Point(153, 78);
        this.btn_selectRearLayers.Name = StringTable.lkx(-1394699732);
        this.btn_selectRearLayers.Size = new System.Drawing.Size(141, 23);
        this.btn_selectRearLayers.TabIndex = 153;
        this.btn_selectRearLayers.Text = StringTable.lkx(-1394812635);
        this.btn_selectRearLayers.UseVisualStyleBackColor = true;
        // 
        // btn_enterProject
        // 
        this.btn_enterProject.Location = new System.Drawing.Point(3, 78);
        this.btn_enterProject.Name = StringTable.lkx(-1394699274);
        this.btn_enterProject.Size = new System.Drawing.Size(144, 23);
        this.btn_enterProject.TabIndex = 152;
        this.btn_enterProject.Text = StringTable.lkx(-1394812233);
        this.btn_enterProject.UseVisualStyleBackColor = true;
        // 
        // btn_ArrayLayout
        // 
        this.btn_ArrayLayout.Location = new System.Drawing.Point(400, 78);
        this.btn_ArrayLayout.Name = StringTable.lkx(-1394699282);
        this.btn_ArrayLayout.Size = new System.Drawing.Size(226, 23);
        this.btn_ArrayLayout.TabIndex = 149;
        this.btn_ArrayLayout.Text = StringTable.lkx(-1394853105);
        this.btn_ArrayLayout.UseVisualStyleBackColor = true;
        // 
        // label8
        // 
        this.label8.Location = new System.Drawing.Point(7, 7);
        this.label8.Name = StringTable.lkx(-1394777100);
        this.label8.Size = new System.Drawing.Size(619, 68);
        this.label8.TabIndex = 148;
        this.label8.Text = StringTable.lkx(-1394863361);
        // 
        // label11
        // 
        this.label11.AutoSize = true;
        this.label11.Location = new System.Drawing.Point(7, 507);
        this.label11.Name = StringTable.lkx(-1394777112);
        this.label11.Size = new System.Drawing.Size(34, 13);
        this.label11.TabIndex = 23;
        this.label11.Text = StringTable.lkx(-1394867217);
        // 
        // panel5
        // 
        this.panel5.AutoScroll = true;
        this.panel5.BackColor = System.Drawing.Color.Azure;
        this.panel5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.panel5.Location = new System.Drawing.Point(4, 105);
        this.panel5.Name = StringTable.lkx(-1394777271);
        this.panel5.Size = new System.Drawing.Size(622, 399);
        this.panel5.TabIndex = 22;
        // 
        // tabPage5
        // 
        this.tabPage5.Controls.Add(this.btnConfirmMapping);
        this.tabPage5.Controls.Add(this.label17);
        this.tabPage5.Location = new System.Drawing.Point(4, 22);
        this.tabPage5.Name = StringTable.lkx(-1394783648);
        this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
        this.tabPage5.Size = new System.Drawing.Size(640, 548);
        this.tabPage5.TabIndex = 4;
        this.tabPage5.Text = StringTable.lkx(-1394699304);
        this.tabPage5.UseVisualStyleBackColor = true;
        // 
        // btnConfirmMapping
        // 
        this.btnConfirmMapping.Location = new System.Drawing.Point(371, 113);
        this.btnConfirmMapping.Name = StringTable.lkx(-1394699344);
        this.btnConfirmMapping.Size = new System.Drawing.Size(255, 23);
        this.btnConfirmMapping.TabIndex = 98;
        this.btnConfirmMapping.Text = StringTable.lkx(-1394853776);
        this.btnConfirmMapping.UseVisualStyleBackColor = true;
        // 
        // label17
        // 
        this.label17.Location = new System.Drawing.Point(5, 5);
        this.label17.Name = StringTable.lkx(-1394776787);
        this.label17.Size = new System.Drawing.Size(621, 105);
        this.label17.TabIndex = 96;
        this.label17.Text = StringTable.lkx(-1394863383);
        // 
        // PageGridForm
        // 
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        this.ClientSize = new System.Drawing.Size(648, 617);
        this.Controls.Add(this.tabControl);
        this.Controls.Add(this.button2);
        this.Controls.Add(this.button1);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = StringTable.lkx(-1394699364);
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = StringTable.lkx(-1394804127);
        this.tabControl.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.num_numOfProjectY)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.num_numOfProjectX)).EndInit();
        this.tabPage2.ResumeLayout(false);
        this.tabPage2.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
        this.tabPage3.ResumeLayout(false);
        this.tabPage3.PerformLayout();
        this.tabPage4.ResumeLayout(false);
        this.tabPage4.PerformLayout();
        this.tabPage5.ResumeLayout(false);
        this.ResumeLayout(false);

    }
    #endregion

    /// <summary>
    /// The explicit implementations are reachable only through an IFormHost reference. They expose
    /// the base Show and Close, and they report handle creation and disposal as methods.
    /// </summary>
    void IFormHost.Show()
    {
        base.Show();
    }
    void IFormHost.Close()
    {
        base.Close();
    }
    /// <summary>
    /// Control.Invoke runs the delegate on the thread that owns the form's handle and waits for it,
    /// returning the delegate's result.
    /// </summary>
    object IFormHost.Invoke(System.Delegate method)
    {
        var result = base.Invoke(method);
        return result;
    }
    bool IFormHost.IsHandleCreated()
    {
        return base.IsHandleCreated;
    }
    bool IFormHost.IsDisposed()
    {
        return base.IsDisposed;
    }
}
