/// <summary>
/// A panel that shows height and width inputs (0 to 10000, two decimals), an order track bar (0 to
/// 4, starting at 2), four read-only rows of icon, text box and status picture, and a run button
/// with a progress bar and a status label. Callers drive it only through setters: each SetFlag call
/// swaps one status picture between two bitmaps, and SetHeader, SetFooter, SetCaption and SetHint
/// fill the value boxes. Every event subscription ends up on the run button's Click. The
/// IUiDispatcher members forward to this control's own Invoke, IsDisposed, IsHandleCreated and
/// Enabled, so code on other threads can marshal updates onto the UI thread. The constructor runs
/// InitializeComponent before anything else, because that call creates every control the later code
/// touches.
/// </summary>
public sealed class OperationPanel : BaseForm, IDimensionalControl, IDescribedSettings, IRefreshable, IUiDispatcher {
    private System.ComponentModel.IContainer components;

    private System.Windows.Forms.ToolTip toolTip1;

    private System.Windows.Forms.PictureBox firstIconPicture;

    private System.Windows.Forms.PictureBox secondIconPicture;

    private System.Windows.Forms.PictureBox fourthIconPicture;

    private System.Windows.Forms.Button run;

    private System.Windows.Forms.Label firstRowLabel;

    private System.Windows.Forms.Label secondRowLabel;

    private System.Windows.Forms.Label fourthRowLabel;

    private System.Windows.Forms.PictureBox firstStatusPicture;

    private System.Windows.Forms.PictureBox secondStatusPicture;

    private System.Windows.Forms.PictureBox fourthStatusPicture;

    private System.Windows.Forms.GroupBox mainGroup;

    private System.Windows.Forms.ProgressBar runningProgress;

    private System.Windows.Forms.Label runningLabel;

    private ColorStripControl colorStrip;

    private System.Windows.Forms.Label descriptionLabel;

    private System.Windows.Forms.TextBox fourthValueBox;

    private System.Windows.Forms.TextBox secondValueBox;

    private System.Windows.Forms.TextBox firstValueBox;

    private System.Windows.Forms.TextBox thirdValueBox;

    private System.Windows.Forms.PictureBox thirdStatusPicture;

    private System.Windows.Forms.Label thirdRowLabel;

    private System.Windows.Forms.PictureBox thirdIconPicture;

    private System.Windows.Forms.GroupBox valuesGroup;

    private System.Windows.Forms.GroupBox settingsGroup;

    private System.Windows.Forms.Label widthUnitLabel;

    private System.Windows.Forms.Label widthLabel;

    private System.Windows.Forms.NumericUpDown widthInput;

    private System.Windows.Forms.Label heightUnitLabel;

    private System.Windows.Forms.Label heightLabel;

    private System.Windows.Forms.NumericUpDown heightInput;

    private System.Windows.Forms.Label orderLabel;

    private System.Windows.Forms.TrackBar orderTrackBar;

    private System.Windows.Forms.Label orderMinLabel;

    private System.Windows.Forms.Label orderMaxLabel;

    public OperationPanel() {
        // Must come first: the image and tooltip lines below dereference controls that are only
        // created here, so any reordering would throw NullReferenceException.
        this.InitializeComponent();
        ControlHelper.InitializeForm(this, null);
        ControlHelper.ApplyTheme(this);
        this.fourthIconPicture.Image = ControlHelper.ScaleImage(BitmapCache.GetCachedBitmap070());
        this.secondIconPicture.Image = ControlHelper.ScaleImage(BitmapCache.GetCachedBitmap072());
        this.firstIconPicture.Image = ControlHelper.ScaleImage(BitmapCache.GetCachedBitmap076());
        this.thirdIconPicture.Image = ControlHelper.ScaleImage(BitmapCache.GetCachedBitmap078());
        // All four status pictures start with a bitmap that is neither of the two SetStatusImage
        // chooses between, and keep it until their SetFlag method is first called.
        this.firstStatusPicture.Image = ControlHelper.ScaleImage(BitmapCache.GetCachedBitmap120());
        this.secondStatusPicture.Image = ControlHelper.ScaleImage(BitmapCache.GetCachedBitmap120());
        this.fourthStatusPicture.Image = ControlHelper.ScaleImage(BitmapCache.GetCachedBitmap120());
        this.thirdStatusPicture.Image = ControlHelper.ScaleImage(BitmapCache.GetCachedBitmap120());
        this.toolTip1.SetToolTip(this.firstIconPicture, ResourceStrings.FirstRowToolTip());
        this.toolTip1.SetToolTip(this.secondIconPicture, ResourceStrings.SecondRowToolTip());
        this.toolTip1.SetToolTip(this.fourthIconPicture, ResourceStrings.FourthRowToolTip());
        // SetToolTip replaces the text per control, so these two calls override the tooltips
        // InitializeComponent set on heightLabel and widthLabel.
        this.toolTip1.SetToolTip(this.heightLabel, ResourceStrings.HeightToolTip());
        this.toolTip1.SetToolTip(this.widthLabel, ResourceStrings.WidthToolTip());
    }

    public override System.Windows.Forms.Button ActionButton {
        get {
            System.Windows.Forms.Button result = this.run;
            return result;
        }
    }

    /// <summary>
    /// ProgressBar.Value throws ArgumentOutOfRangeException outside Minimum..Maximum.
    /// InitializeComponent leaves these at the defaults of 0 and 100, so for example 150 throws.
    /// </summary>
    public void SetLayerCount(int value) {
        System.Windows.Forms.ProgressBar local = this.runningProgress;
        local.Value = value;
    }

    /// <summary>
    /// This shows or hides the running label, while SetAutoRotate does the same for the progress
    /// bar, so the two can be toggled separately.
    /// </summary>
    public void SetSupportsDrag(bool value) {
        System.Windows.Forms.Label local = this.runningLabel;
        local.Visible = value;
    }

    public void SetAutoRotate(bool value) {
        System.Windows.Forms.ProgressBar local = this.runningProgress;
        local.Visible = value;
    }

    public void SetEnabled(bool value) {
        System.Windows.Forms.Button local = this.run;
        local.Enabled = value;
    }

    /// <summary>
    /// The title is the run button's text, so GetTitle returns whatever SetTitle or
    /// ActionButtonText last wrote.
    /// </summary>
    public string GetTitle() => ActionButtonText;

    public void SetTitle(string value) => ActionButtonText = value;

    /// <summary>
    /// The description goes to runningLabel, not descriptionLabel. StatusLabelText has no getter,
    /// so the text cannot be read back.
    /// </summary>
    public void SetDescription(string value) => StatusLabelText = value;

    public string ActionButtonText {
        get {
            System.Windows.Forms.Button local = this.run;
            string result = local.Text;
            return result;
        }

        set {
            System.Windows.Forms.Button local = this.run;
            local.Text = value;
        }
    }

    public string StatusLabelText {
        set {
            System.Windows.Forms.Label local = this.runningLabel;
            local.Text = value;
        }
    }

    /// <summary>
    /// The flags do not follow row order: A sets the first status picture, B the fourth, C the
    /// second and D the third.
    /// </summary>
    public void SetFlagA(bool value) {
        this.SetStatusImage(this.firstStatusPicture, value);
    }

    public void SetFlagB(bool value) {
        this.SetStatusImage(this.fourthStatusPicture, value);
    }

    public void SetFlagC(bool value) {
        this.SetStatusImage(this.secondStatusPicture, value);
    }

    /// <summary>
    /// Header, Footer, Caption and Hint fill the first, second, third and fourth value boxes, in
    /// that order.
    /// </summary>
    public void SetHeader(string value) => FirstValue = value;

    public void SetFooter(string value) => SecondValue = value;

    public void SetCaption(string value) => ThirdValue = value;

    public void SetHint(string value) => FourthValue = value;

    /// <summary>
    /// Despite the name, handlers attach to the run button's Click through ActionClicked, so they
    /// fire on clicks and not when width or height change.
    /// </summary>
    public void AddSizeChanged(System.EventHandler value) => ActionClicked += value;

    public void RemoveSizeChanged(System.EventHandler value) => ActionClicked -= value;

    public string FirstValue {
        set {
            System.Windows.Forms.TextBox local = this.firstValueBox;
            local.Text = value;
        }
    }

    public string FourthValue {
        set {
            System.Windows.Forms.TextBox local = this.fourthValueBox;
            local.Text = value;
        }
    }

    public string SecondValue {
        set {
            System.Windows.Forms.TextBox local = this.secondValueBox;
            local.Text = value;
        }
    }

    public void SetFlagD(bool value) {
        this.SetStatusImage(this.thirdStatusPicture, value);
    }

    public string ThirdValue {
        set {
            System.Windows.Forms.TextBox local = this.thirdValueBox;
            local.Text = value;
        }
    }

    /// <summary>
    /// The NumericUpDown keeps a decimal and this returns the nearest float, so a typed 12.35 may
    /// come back as a value very slightly off.
    /// </summary>
    public float GetWidth() {
        float result = (float)this.widthInput.Value;
        return result;
    }

    public void SetWidth(float value) {
        ControlHelper.SetNumericValueFromFloat(this.widthInput, value);
    }

    public float GetHeight() {
        float result = (float)this.heightInput.Value;
        return result;
    }

    public void SetHeight(float value) {
        ControlHelper.SetNumericValueFromFloat(this.heightInput, value);
    }

    /// <summary>
    /// The track bar's range is 0 to 4, so the result is always in that range.
    /// </summary>
    public int GetOrder() {
        int result = this.orderTrackBar.Value;
        return result;
    }

    public void SetOrder(int value) {
        ControlHelper.SetTrackBarValue(this.orderTrackBar, value);
    }

    /// <summary>
    /// There is no backing delegate: add and remove pass straight to run.Click, so removing needs
    /// the same delegate instance that was added.
    /// </summary>
    public event System.EventHandler ActionClicked {
        add {
            System.Windows.Forms.Button local = this.run;
            local.Click += value;
        }

        remove {
            System.Windows.Forms.Button local = this.run;
            local.Click -= value;
        }
    }

    /// <summary>
    /// A true value shows one cached bitmap and a false value shows the other, scaled the same way
    /// as the constructor's images.
    /// </summary>
    private void SetStatusImage(System.Windows.Forms.PictureBox picture, bool value) {
        System.Drawing.Bitmap image;
        if (value) {
            image = ControlHelper.ScaleImage(BitmapCache.GetCachedBitmap121());
        }
        else {
            image = ControlHelper.ScaleImage(BitmapCache.GetCachedBitmap119());
        }
        picture.Image = image;
    }

    /// <summary>
    /// components owns toolTip1, which was created with it, so disposing it releases the tooltips.
    /// The child controls are disposed through base.Dispose.
    /// </summary>
    protected override void Dispose(bool disposing) {
        if (disposing && this.components != null) {
            this.components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// The BeginInit and SuspendLayout calls at the top are paired with the EndInit and
    /// ResumeLayout calls at the end, so no layout or initialization logic runs while the
    /// properties are only partly set.
    /// </summary>
    private void InitializeComponent() {
        this.components = new System.ComponentModel.Container();
        this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
        this.heightLabel = new System.Windows.Forms.Label();
        this.widthLabel = new System.Windows.Forms.Label();
        this.orderLabel = new System.Windows.Forms.Label();
        this.firstIconPicture = new System.Windows.Forms.PictureBox();
        this.secondIconPicture = new System.Windows.Forms.PictureBox();
        this.fourthIconPicture = new System.Windows.Forms.PictureBox();
        this.run = new System.Windows.Forms.Button();
        this.firstRowLabel = new System.Windows.Forms.Label();
        this.secondRowLabel = new System.Windows.Forms.Label();
        this.fourthRowLabel = new System.Windows.Forms.Label();
        this.firstStatusPicture = new System.Windows.Forms.PictureBox();
        this.secondStatusPicture = new System.Windows.Forms.PictureBox();
        this.fourthStatusPicture = new System.Windows.Forms.PictureBox();
        this.mainGroup = new System.Windows.Forms.GroupBox();
        this.valuesGroup = new System.Windows.Forms.GroupBox();
        this.thirdValueBox = new System.Windows.Forms.TextBox();
        this.thirdStatusPicture = new System.Windows.Forms.PictureBox();
        this.thirdRowLabel = new System.Windows.Forms.Label();
        this.thirdIconPicture = new System.Windows.Forms.PictureBox();
        this.fourthValueBox = new System.Windows.Forms.TextBox();
        this.secondValueBox = new System.Windows.Forms.TextBox();
        this.firstValueBox = new System.Windows.Forms.TextBox();
        this.settingsGroup = new System.Windows.Forms.GroupBox();
        this.orderMinLabel = new System.Windows.Forms.Label();
        this.orderMaxLabel = new System.Windows.Forms.Label();
        this.orderTrackBar = new System.Windows.Forms.TrackBar();
        this.widthUnitLabel = new System.Windows.Forms.Label();
        this.widthInput = new System.Windows.Forms.NumericUpDown();
        this.heightUnitLabel = new System.Windows.Forms.Label();
        this.heightInput = new System.Windows.Forms.NumericUpDown();
        this.descriptionLabel = new System.Windows.Forms.Label();
        this.colorStrip = new ColorStripControl();
        this.runningLabel = new System.Windows.Forms.Label();
        this.runningProgress = new System.Windows.Forms.ProgressBar();
        ((System.ComponentModel.ISupportInitialize)this.firstIconPicture).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this.secondIconPicture).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this.fourthIconPicture).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this.firstStatusPicture).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this.secondStatusPicture).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this.fourthStatusPicture).BeginInit();
        this.mainGroup.SuspendLayout();
        this.valuesGroup.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)this.thirdStatusPicture).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this.thirdIconPicture).BeginInit();
        this.settingsGroup.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)this.orderTrackBar).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this.widthInput).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this.heightInput).BeginInit();
        this.SuspendLayout();
        this.heightLabel.AutoSize = true;
        this.heightLabel.Location = new System.Drawing.Point(6, 21);
        this.heightLabel.Name = StringTable.Get(-1394776774);
        this.heightLabel.Size = new System.Drawing.Size(96, 13);
        this.heightLabel.TabIndex = 1;
        this.heightLabel.Text = StringTable.Get(-1394856775);
        this.toolTip1.SetToolTip(this.heightLabel, StringTable.Get(-1394856815));
        this.widthLabel.AutoSize = true;
        this.widthLabel.Location = new System.Drawing.Point(6, 47);
        this.widthLabel.Name = StringTable.Get(-1394777100);
        this.widthLabel.Size = new System.Drawing.Size(87, 13);
        this.widthLabel.TabIndex = 4;
        this.widthLabel.Text = StringTable.Get(-1394817652);
        this.toolTip1.SetToolTip(this.widthLabel, StringTable.Get(-1394817689));
        this.orderLabel.AutoSize = true;
        this.orderLabel.Location = new System.Drawing.Point(6, 77);
        this.orderLabel.Name = StringTable.Get(-1394777889);
        this.orderLabel.Size = new System.Drawing.Size(52, 13);
        this.orderLabel.TabIndex = 7;
        this.orderLabel.Text = StringTable.Get(-1394807647);
        this.firstIconPicture.Location = new System.Drawing.Point(14, 24);
        this.firstIconPicture.Name = StringTable.Get(-1394784555);
        this.firstIconPicture.Size = new System.Drawing.Size(16, 16);
        this.firstIconPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.firstIconPicture.TabIndex = 0;
        this.firstIconPicture.TabStop = false;
        this.secondIconPicture.Location = new System.Drawing.Point(14, 50);
        this.secondIconPicture.Name = StringTable.Get(-1394784585);
        this.secondIconPicture.Size = new System.Drawing.Size(16, 16);
        this.secondIconPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.secondIconPicture.TabIndex = 1;
        this.secondIconPicture.TabStop = false;
        this.fourthIconPicture.Location = new System.Drawing.Point(14, 97);
        this.fourthIconPicture.Name = StringTable.Get(-1394784593);
        this.fourthIconPicture.Size = new System.Drawing.Size(16, 16);
        this.fourthIconPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.fourthIconPicture.TabIndex = 2;
        this.fourthIconPicture.TabStop = false;
        this.run.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.run.Location = new System.Drawing.Point(6, 371);
        this.run.Name = StringTable.Get(-1394780981);
        this.run.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
        this.run.Size = new System.Drawing.Size(225, 23);
        this.run.TabIndex = 0;
        this.run.Text = StringTable.Get(-1394839863);
        this.run.UseVisualStyleBackColor = true;
        this.firstRowLabel.AutoSize = true;
        this.firstRowLabel.Cursor = System.Windows.Forms.Cursors.Default;
        this.firstRowLabel.Location = new System.Drawing.Point(35, 27);
        this.firstRowLabel.Name = StringTable.Get(-1394780793);
        this.firstRowLabel.Size = new System.Drawing.Size(67, 13);
        this.firstRowLabel.TabIndex = 91;
        this.firstRowLabel.Text = StringTable.Get(-1394784614);
        this.secondRowLabel.AutoSize = true;
        this.secondRowLabel.Cursor = System.Windows.Forms.Cursors.Default;
        this.secondRowLabel.Location = new System.Drawing.Point(36, 53);
        this.secondRowLabel.Name = StringTable.Get(-1394780846);
        this.secondRowLabel.Size = new System.Drawing.Size(40, 13);
        this.secondRowLabel.TabIndex = 93;
        this.secondRowLabel.Text = StringTable.Get(-1394856843);
        this.fourthRowLabel.AutoSize = true;
        this.fourthRowLabel.Cursor = System.Windows.Forms.Cursors.Default;
        this.fourthRowLabel.Location = new System.Drawing.Point(36, 98);
        this.fourthRowLabel.Name = StringTable.Get(-1394780878);
        this.fourthRowLabel.Size = new System.Drawing.Size(31, 13);
        this.fourthRowLabel.TabIndex = 94;
        this.fourthRowLabel.Text = StringTable.Get(-1394817698);
        this.firstStatusPicture.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        this.firstStatusPicture.Cursor = System.Windows.Forms.Cursors.Hand;
        this.firstStatusPicture.Location = new System.Drawing.Point(350, 23);
        this.firstStatusPicture.Name = StringTable.Get(-1394784650);
        this.firstStatusPicture.Size = new System.Drawing.Size(16, 16);
        this.firstStatusPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.firstStatusPicture.TabIndex = 99;
        this.firstStatusPicture.TabStop = false;
        this.secondStatusPicture.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        this.secondStatusPicture.Cursor = System.Windows.Forms.Cursors.Hand;
        this.secondStatusPicture.Location = new System.Drawing.Point(350, 49);
        this.secondStatusPicture.Name = StringTable.Get(-1394784686);
        this.secondStatusPicture.Size = new System.Drawing.Size(16, 16);
        this.secondStatusPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.secondStatusPicture.TabIndex = 100;
        this.secondStatusPicture.TabStop = false;
        this.fourthStatusPicture.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        this.fourthStatusPicture.Cursor = System.Windows.Forms.Cursors.Hand;
        this.fourthStatusPicture.Location = new System.Drawing.Point(350, 97);
        this.fourthStatusPicture.Name = StringTable.Get(-1394784716);
        this.fourthStatusPicture.Size = new System.Drawing.Size(16, 16);
        this.fourthStatusPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.fourthStatusPicture.TabIndex = 114;
        this.fourthStatusPicture.TabStop = false;
        this.mainGroup.Controls.Add(this.valuesGroup);
        this.mainGroup.Controls.Add(this.settingsGroup);
        this.mainGroup.Controls.Add(this.descriptionLabel);
        this.mainGroup.Controls.Add(this.colorStrip);
        this.mainGroup.Controls.Add(this.runningLabel);
        this.mainGroup.Controls.Add(this.runningProgress);
        this.mainGroup.Controls.Add(this.run);
        this.mainGroup.Dock = System.Windows.Forms.DockStyle.Fill;
        this.mainGroup.Location = new System.Drawing.Point(0, 0);
        this.mainGroup.Name = StringTable.Get(-1394782069);
        this.mainGroup.Size = new System.Drawing.Size(460, 550);
        this.mainGroup.TabIndex = 2;
        this.mainGroup.TabStop = false;
        this.valuesGroup.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.valuesGroup.Controls.Add(this.firstRowLabel);
        this.valuesGroup.Controls.Add(this.firstIconPicture);
        this.valuesGroup.Controls.Add(this.thirdValueBox);
        this.valuesGroup.Controls.Add(this.secondIconPicture);
        this.valuesGroup.Controls.Add(this.thirdStatusPicture);
        this.valuesGroup.Controls.Add(this.fourthIconPicture);
        this.valuesGroup.Controls.Add(this.thirdRowLabel);
        this.valuesGroup.Controls.Add(this.secondRowLabel);
        this.valuesGroup.Controls.Add(this.thirdIconPicture);
        this.valuesGroup.Controls.Add(this.fourthRowLabel);
        this.valuesGroup.Controls.Add(this.fourthValueBox);
        this.valuesGroup.Controls.Add(this.firstStatusPicture);
        this.valuesGroup.Controls.Add(this.secondValueBox);
        this.valuesGroup.Controls.Add(this.secondStatusPicture);
        this.valuesGroup.Controls.Add(this.firstValueBox);
        this.valuesGroup.Controls.Add(this.fourthStatusPicture);
        this.valuesGroup.Location = new System.Drawing.Point(6, 201);
        this.valuesGroup.Name = StringTable.Get(-1394777777);
        this.valuesGroup.Size = new System.Drawing.Size(448, 138);
        this.valuesGroup.TabIndex = 127;
        this.valuesGroup.TabStop = false;
        this.thirdValueBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        this.thirdValueBox.Location = new System.Drawing.Point(185, 73);
        this.thirdValueBox.Name = StringTable.Get(-1394784727);
        this.thirdValueBox.ReadOnly = true;
        this.thirdValueBox.Size = new System.Drawing.Size(159, 20);
        this.thirdValueBox.TabIndex = 125;
        this.thirdValueBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.thirdStatusPicture.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        this.thirdStatusPicture.Cursor = System.Windows.Forms.Cursors.Hand;
        this.thirdStatusPicture.Location = new System.Drawing.Point(350, 73);
        this.thirdStatusPicture.Name = StringTable.Get(-1394784754);
        this.thirdStatusPicture.Size = new System.Drawing.Size(16, 16);
        this.thirdStatusPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.thirdStatusPicture.TabIndex = 124;
        this.thirdStatusPicture.TabStop = false;
        this.thirdRowLabel.AutoSize = true;
        this.thirdRowLabel.Cursor = System.Windows.Forms.Cursors.Default;
        this.thirdRowLabel.Location = new System.Drawing.Point(36, 76);
        this.thirdRowLabel.Name = StringTable.Get(-1394776787);
        this.thirdRowLabel.Size = new System.Drawing.Size(98, 13);
        this.thirdRowLabel.TabIndex = 123;
        this.thirdRowLabel.Text = StringTable.Get(-1394852005);
        this.thirdIconPicture.Location = new System.Drawing.Point(14, 73);
        this.thirdIconPicture.Name = StringTable.Get(-1394784278);
        this.thirdIconPicture.Size = new System.Drawing.Size(16, 16);
        this.thirdIconPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.thirdIconPicture.TabIndex = 122;
        this.thirdIconPicture.TabStop = false;
        this.fourthValueBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        this.fourthValueBox.Location = new System.Drawing.Point(185, 97);
        this.fourthValueBox.Name = StringTable.Get(-1394784308);
        this.fourthValueBox.ReadOnly = true;
        this.fourthValueBox.Size = new System.Drawing.Size(159, 20);
        this.fourthValueBox.TabIndex = 121;
        this.fourthValueBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.secondValueBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        this.secondValueBox.Location = new System.Drawing.Point(185, 47);
        this.secondValueBox.Name = StringTable.Get(-1394784326);
        this.secondValueBox.ReadOnly = true;
        this.secondValueBox.Size = new System.Drawing.Size(159, 20);
        this.secondValueBox.TabIndex = 120;
        this.secondValueBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.firstValueBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        this.firstValueBox.Location = new System.Drawing.Point(185, 21);
        this.firstValueBox.Name = StringTable.Get(-1394784363);
        this.firstValueBox.ReadOnly = true;
        this.firstValueBox.Size = new System.Drawing.Size(159, 20);
        this.firstValueBox.TabIndex = 119;
        this.firstValueBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.settingsGroup.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.settingsGroup.Controls.Add(this.orderMinLabel);
        this.settingsGroup.Controls.Add(this.orderMaxLabel);
        this.settingsGroup.Controls.Add(this.orderLabel);
        this.settingsGroup.Controls.Add(this.orderTrackBar);
        this.settingsGroup.Controls.Add(this.widthUnitLabel);
        this.settingsGroup.Controls.Add(this.widthLabel);
        this.settingsGroup.Controls.Add(this.widthInput);
        this.settingsGroup.Controls.Add(this.heightUnitLabel);
        this.settingsGroup.Controls.Add(this.heightLabel);
        this.settingsGroup.Controls.Add(this.heightInput);
        this.settingsGroup.Location = new System.Drawing.Point(6, 67);
        this.settingsGroup.Name = StringTable.Get(-1394777559);
        this.settingsGroup.Size = new System.Drawing.Size(448, 128);
        this.settingsGroup.TabIndex = 126;
        this.settingsGroup.TabStop = false;
        this.settingsGroup.Text = StringTable.Get(-1394812701);
        this.orderMinLabel.AutoSize = true;
        this.orderMinLabel.Location = new System.Drawing.Point(223, 77);
        this.orderMinLabel.Name = StringTable.Get(-1394774121);
        this.orderMinLabel.Size = new System.Drawing.Size(27, 13);
        this.orderMinLabel.TabIndex = 9;
        this.orderMinLabel.Text = StringTable.Get(-1394862091);
        this.orderMaxLabel.AutoSize = true;
        this.orderMaxLabel.Location = new System.Drawing.Point(361, 77);
        this.orderMaxLabel.Name = StringTable.Get(-1394774118);
        this.orderMaxLabel.Size = new System.Drawing.Size(29, 13);
        this.orderMaxLabel.TabIndex = 8;
        this.orderMaxLabel.Text = StringTable.Get(-1394858388);
        this.orderTrackBar.Location = new System.Drawing.Point(258, 77);
        this.orderTrackBar.Maximum = 4;
        this.orderTrackBar.Name = StringTable.Get(-1394784374);
        this.orderTrackBar.Size = new System.Drawing.Size(91, 45);
        this.orderTrackBar.TabIndex = 6;
        this.orderTrackBar.Value = 2;
        this.widthUnitLabel.AutoSize = true;
        this.widthUnitLabel.Location = new System.Drawing.Point(355, 47);
        this.widthUnitLabel.Name = StringTable.Get(-1394777112);
        this.widthUnitLabel.Size = new System.Drawing.Size(35, 13);
        this.widthUnitLabel.TabIndex = 5;
        this.widthUnitLabel.Text = StringTable.Get(-1394784413);
        this.widthInput.DecimalPlaces = 2;
        this.widthInput.Location = new System.Drawing.Point(258, 45);
        this.widthInput.Maximum = new decimal(new int[4]
        {
            10000,
            0,
            0,
            0
        });
        this.widthInput.Name = StringTable.Get(-1394784425);
        this.widthInput.Size = new System.Drawing.Size(91, 20);
        this.widthInput.TabIndex = 3;
        this.widthInput.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.heightUnitLabel.AutoSize = true;
        this.heightUnitLabel.Location = new System.Drawing.Point(355, 21);
        this.heightUnitLabel.Name = StringTable.Get(-1394777125);
        this.heightUnitLabel.Size = new System.Drawing.Size(35, 13);
        this.heightUnitLabel.TabIndex = 2;
        this.heightUnitLabel.Text = StringTable.Get(-1394784413);
        this.heightInput.DecimalPlaces = 2;
        this.heightInput.Location = new System.Drawing.Point(258, 19);
        this.heightInput.Maximum = new decimal(new int[4]
        {
            10000,
            0,
            0,
            0
        });
        this.heightInput.Name = StringTable.Get(-1394784439);
        this.heightInput.Size = new System.Drawing.Size(91, 20);
        this.heightInput.TabIndex = 0;
        this.heightInput.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.descriptionLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.descriptionLabel.Location = new System.Drawing.Point(8, 16);
        this.descriptionLabel.Name = StringTable.Get(-1394777284);
        this.descriptionLabel.Size = new System.Drawing.Size(446, 48);
        this.descriptionLabel.TabIndex = 118;
        this.descriptionLabel.Text = StringTable.Get(-1394865932);
        this.colorStrip.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.colorStrip.SetLineColor(System.Drawing.Color.LightGray);
        this.colorStrip.Location = new System.Drawing.Point(6, 345);
        this.colorStrip.Name = StringTable.Get(-1394775103);
        this.colorStrip.Size = new System.Drawing.Size(444, 23);
        this.colorStrip.TabIndex = 117;
        this.colorStrip.Text = StringTable.Get(-1394775103);
        this.runningLabel.AutoSize = true;
        this.runningLabel.Location = new System.Drawing.Point(243, 406);
        this.runningLabel.Name = StringTable.Get(-1394777887);
        this.runningLabel.Size = new System.Drawing.Size(37, 13);
        this.runningLabel.TabIndex = 116;
        this.runningLabel.Text = StringTable.Get(-1394774692);
        this.runningProgress.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.runningProgress.Location = new System.Drawing.Point(237, 371);
        this.runningProgress.Name = StringTable.Get(-1394777868);
        this.runningProgress.Size = new System.Drawing.Size(213, 23);
        this.runningProgress.TabIndex = 115;
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        this.Controls.Add(this.mainGroup);
        this.Name = StringTable.Get(-1394784472);
        this.Size = new System.Drawing.Size(460, 550);
        ((System.ComponentModel.ISupportInitialize)this.firstIconPicture).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.secondIconPicture).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.fourthIconPicture).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.firstStatusPicture).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.secondStatusPicture).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.fourthStatusPicture).EndInit();
        this.mainGroup.ResumeLayout(false);
        this.mainGroup.PerformLayout();
        this.valuesGroup.ResumeLayout(false);
        this.valuesGroup.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)this.thirdStatusPicture).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.thirdIconPicture).EndInit();
        this.settingsGroup.ResumeLayout(false);
        this.settingsGroup.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)this.orderTrackBar).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.widthInput).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.heightInput).EndInit();
        this.ResumeLayout(false);
    }

    /// <summary>
    /// Control.Invoke runs the delegate on the UI thread and blocks the caller until it returns. It
    /// throws if no handle exists yet, so callers can check IsHandleCreated and IsDisposed first.
    /// </summary>
    object IUiDispatcher.Invoke(System.Delegate method) {
        System.Delegate local = method;
        object local_1 = base.Invoke(local);
        return local_1;
    }

    bool IUiDispatcher.IsDisposed() {
        return base.IsDisposed;
    }

    bool IUiDispatcher.IsHandleCreated() {
        return base.IsHandleCreated;
    }

    /// <summary>
    /// Setting Enabled on the whole panel also disables every child control, not just the run
    /// button.
    /// </summary>
    void IUiDispatcher.SetAllowUpdate(bool value) {
        base.Enabled = value;
    }
}
