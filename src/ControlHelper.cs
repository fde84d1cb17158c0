/*
 * Helpers for WinForms screens. The Localize* methods translate the visible text and tooltips of a
 * control tree; they gather controls with GetDescendantControls and pass each one to
 * LocalizeControl. Further helpers clamp values before assigning them to track bars, numeric
 * inputs and progress bars, set a form up as a dialog, convert images and colors between
 * System.Drawing and SkiaSharp, and fill a TreeView from the toolbar registry. The alias methods
 * at the end forward to these.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using SkiaSharp;
using static FileTypeMapper;

public static class ControlHelper
{
    /// <summary>
    /// Set the language for the form.
    /// </summary>
    /// <param name="a"></param>
    /// <param name="d"></param>
    public static void LocalizeForm(Form a, ToolTip d)
    {
        Control form;
        // The form's own caption is localized here because the list built below holds only the
        // form's descendants, not the form itself.
        a.Text = Localize(a.Text);
        List<Control> list = new List<Control>();
        foreach (Control c in a.Controls)
        {
            form = c;
            // GetDescendantControls includes its argument, so each top-level child and everything
            // nested under it lands in the list once.
            list.AddRange(GetDescendantControls(form));
        }
        foreach (Control ctrl in list)
        {
            LocalizeControl(ctrl, d);
        }
        return;
    }
    /// <summary>
    /// For each item, the Tag's text (when a Tag is set) or else the current tooltip is localized
    /// and passed to ArrayUtil.LabelText with 8 to become the new tooltip. Item text is left
    /// unchanged.
    /// </summary>
    public static void LocalizeToolStripItems(ToolStrip toolStrip)
    {
        ToolStripItem t;
        foreach (ToolStripItem item in toolStrip.Items)
        {
            t = item;
            if (t.Tag != null)
            {
                t.ToolTipText = ArrayUtil.LabelText(Localize(t.Tag.ToString()), 8);
                continue;
            }
            t.ToolTipText = ArrayUtil.LabelText(Localize(t.ToolTipText), 8);
        }
        return;
    }
    /// <summary>
    /// Only direct ToolStrip children of the four edge panels are handled. Other controls in those
    /// panels, and the content panel, are skipped.
    /// </summary>
    public static void LocalizeToolStripContainer(ToolStripContainer sc)
    {
        foreach (Control topItem in sc.TopToolStripPanel.Controls)
        {
            if (topItem is ToolStrip)
            {
                LocalizeToolStripItems((ToolStrip)topItem);
            }
        }
        foreach (Control bottomItem in sc.BottomToolStripPanel.Controls)
        {
            if (bottomItem is ToolStrip)
            {
                LocalizeToolStripItems((ToolStrip)bottomItem);
            }
        }
        foreach (Control leftItem in sc.LeftToolStripPanel.Controls)
        {
            if (leftItem is ToolStrip)
            {
                LocalizeToolStripItems((ToolStrip)leftItem);
            }
        }
        foreach (Control rightItem in sc.RightToolStripPanel.Controls)
        {
            if (rightItem is ToolStrip)
            {
                LocalizeToolStripItems((ToolStrip)rightItem);
            }
        }
    }

    /// <summary>
    /// Localizes form itself as well as every control nested under it, because
    /// GetDescendantControls returns the parent along with its descendants.
    /// </summary>
    public static void LocalizeControlChildren(Control form, ToolTip d)
    {
        foreach (Control ctrl in GetDescendantControls(form))
        {
            Control control = ctrl;
            ToolTip el = d;

            LocalizeControl(control, el);
        }
    }
    /// <summary>
    /// Localizes one control without recursing: its tooltip first, then the text its type shows.
    /// Types not matched below keep their text.
    /// </summary>
    public static void LocalizeControl(Control initform, ToolTip toolTip)
    {
        if (toolTip != null)
        {
            string text = toolTip.GetToolTip(initform);

            // Empty tooltips are skipped, so a control without a tooltip doesn't get one.
            if (!string.IsNullOrEmpty(text))

            {
                toolTip.SetToolTip(initform, Localize(text));
            }
        }
        // The first matching case wins. This matters for MenuStrip: it derives from ToolStrip, so
        // its case must stay above the ToolStrip case, or menus would take the button branch
        // instead.
        switch (initform)
        {
            case Label label:
                label.Text = Localize(label.Text);
                break;

            case CheckBox checkBox:
                checkBox.Text = Localize(checkBox.Text);
                break;

            case GroupBox groupBox:
                groupBox.Text = Localize(groupBox.Text);
                break;

            case Button button:
                button.Text = Localize(button.Text);
                break;

            case RadioButton radio:
                radio.Text = Localize(radio.Text);
                break;

            case TabControl tabControl:
                {
                    foreach (TabPage tb in tabControl.TabPages)
                    {
                        tb.Text = Localize(tb.Text);
                    }
                    break;
                }
            // Only the column headers change. Cell values aren't touched.
            case DataGridView dataGridView:
                for (int i = 0; i < dataGridView.Columns.Count; i++)
                {
                    dataGridView.Columns[i].HeaderText = Localize(dataGridView.Columns[i].HeaderText);
                }
                break;

            case ListView list:
                for (int i = 0; i < list.Columns.Count; i++)
                {
                    list.Columns[i].Text = Localize(list.Columns[i].Text);
                }
                break;
            case MenuStrip menu:
                // The typed foreach casts every top-level item to ToolStripMenuItem, so a menu
                // strip is expected to hold only menu items at its top level. Localization reaches
                // three levels: the top items, their drop-down items, and those items' drop-downs.
                // Separators and other non-menu entries are skipped.
                foreach (ToolStripMenuItem item in menu.Items)
                {
                    LocalizeMenuItem(item);
                    foreach (ToolStripItem down in item.DropDownItems)
                    {
                        if (down is ToolStripMenuItem downMenu1)
                        {
                            LocalizeMenuItem(downMenu1);
                            foreach (ToolStripItem down2 in downMenu1.DropDownItems)
                            {
                                if (down2 is ToolStripMenuItem downMenu2)
                                {
                                    LocalizeMenuItem(downMenu2);
                                }
                            }
                        }
                    }
                }
                break;

            case ToolStrip mStrip:
                foreach (ToolStripItem item in mStrip.Items)
                {
                    // Only buttons with a Tag change. The localized Tag text becomes the label,
                    // while the tooltip is built from the Tag text as it stands.
                    if (item is ToolStripButton button)
                    {
                        if (button.Tag != null)
                        {
                            button.Text = ArrayUtil.LabelText(Localize(button.Tag.ToString()), 8);
                            button.ToolTipText = ArrayUtil.LabelText(button.Tag.ToString(), 8);
                        }
                    }
                    if (item is ToolStripDropDownButton ddButton)
                    {
                        ddButton.Text = Localize(ddButton.Text);
                        foreach (object down in ddButton.DropDownItems)
                        {
                            if (down is ToolStripDropDownItem DDitem)
                            {
                                // Text is set before the tooltip, so the tooltip is built from the
                                // already localized label.
                                DDitem.Text = ArrayUtil.LabelText(Localize(DDitem.Text), 8);
                                DDitem.ToolTipText = ArrayUtil.LabelText(DDitem.Text, 8);
                                continue;
                            }
                            // ToolStripButton doesn't derive from ToolStripDropDownItem, so plain
                            // buttons in the drop-down reach this second check.
                            if (down is ToolStripButton downButton)
                            {
                                downButton.Text = ArrayUtil.LabelText(Localize(downButton.Text), 8);
                                downButton.ToolTipText = ArrayUtil.LabelText(downButton.Text, 8);
                            }
                        }
                    }
                }
                break;
        }
        return;
    }

    /// <summary>
    /// Reads the item's Tag as a label and an optional tooltip, joined by a separator taken from
    /// StringTable. Without a Tag the item keeps its text.
    /// </summary>
    private static void LocalizeMenuItem(ToolStripMenuItem item)
    {
        if (item.Tag == null)
        {
            return;
        }

        // RemoveEmptyEntries drops empty parts. A Tag of "Open", the separator, then "Open a file"
        // gives the label "Open" and the tooltip "Open a file", each localized.
        string[] strArray = item.Tag.ToString().Split(new string[1]
        {
            StringTable.GetString(-1394777346)
        }, System.StringSplitOptions.RemoveEmptyEntries);
        if (strArray.Length != 0)
        {
            item.Text = Localize(strArray[0]);
        }

        // Any parts after the second are ignored.
        if (strArray.Length > 1)
        {
            item.ToolTipText = Localize(strArray[1]);
        }
    }

    /// <summary>
    /// Execute a method on all controls in the form.
    /// </summary>
    /// <param name="c"></param> Control
    /// <param name="act"></param> Action
    public static void ForEachControl(this Control c, System.Action<Control> act)
    {
        // Pre-order recursion: act runs on each child before that child's own children. c itself
        // is never passed to act.
        foreach (Control x in c.Controls)
        {
            act(x);
            Control control = x;
            System.Action<Control> action = act;
            control.ForEachControl(action);
        }
    }

    /// <summary>
    /// Every control under form, without form itself; this is the same set LocalizeForm builds.
    /// </summary>
    public static List<Control> GetFormControls(Form form)
    {
        List<Control> controls = new List<Control>();

        foreach (Control ctrl in form.Controls)
        {
            controls.AddRange(GetDescendantControls(ctrl));
        }
        return controls;
    }

    /// <summary>
    /// Walks the tree with an explicit stack instead of recursion. A control is added when it is
    /// pushed, so a parent's direct children appear together in order, and the children of the last
    /// one pushed are expanded first. Example: parent P with children A and B, where A holds A1,
    /// gives the list P, A, B, A1.
    /// </summary>
    public static List<Control> GetDescendantControls(Control parent)
    {
        Stack<Control> stack = new Stack<Control>();
        stack.Push(parent);
        List<Control> controls = new List<Control>();
        controls.Add(parent);
        while (stack.Any())
        {
            Control next = stack.Pop();
            foreach (Control child in next.Controls)
            {
                stack.Push(child);
                controls.Add(child);
            }
        }

        return controls;
    }

    /// <summary>
    /// Clamps value into Minimum..Maximum before assigning, because the TrackBar.Value setter
    /// throws for values outside that range.
    /// </summary>
    public static void SetTrackBarValue(this TrackBar form, int value)
    {
        if (value < form.Minimum)
        {
            value = form.Minimum;
        }
        if (value > form.Maximum)
        {
            value = form.Maximum;
        }
        form.Value = value;
        return;
    }

    /// <summary>
    /// Same clamp for NumericUpDown, whose Value setter also rejects out-of-range values. For
    /// example, with range 0..100, 150 becomes 100.
    /// </summary>
    public static void SetNumericValue(this NumericUpDown form, decimal value)
    {
        if (value < form.Minimum)
        {
            value = form.Minimum;
        }
        if (value > form.Maximum)
        {
            value = form.Maximum;
        }
        form.Value = value;
    }

    public static void SetNumericValueFromFloat(this NumericUpDown form, float value)
    {
        // Decimal can't hold infinities or NaN, so these are mapped to the bounds before the cast:
        // +∞ goes to Maximum, and −∞ and NaN go to Minimum.
        if (float.IsPositiveInfinity(value))
        {
            SetNumericValue(form, form.Maximum);
            return;
        }

        if (float.IsNegativeInfinity(value) || float.IsNaN(value))
        {
            SetNumericValue(form, form.Minimum);
            return;
        }

        // Finite values are cast to decimal and then clamped by SetNumericValue.
        SetNumericValue(form, (decimal)value);
    }

    /// <summary>
    /// Minimum is fixed at 0. The range is set before Value, and value is passed to
    /// MathHelper.Clamp with bounds 0 and max; a value of 120 with max 100 goes in as Clamp(120, 0,
    /// 100).
    /// </summary>
    public static void SetProgressRange(this ProgressBar form, int value, int max)
    {
        form.Minimum = 0;
        form.Maximum = max;
        form.Value = MathHelper.Clamp(value, 0, max);
    }

    /// <summary>
    /// Double counterpart of SetNumericValueFromFloat, with the same mapping of infinities and NaN.
    /// </summary>
    public static void SetNumericValueFromDouble(this NumericUpDown form, double value)
    {
        if (double.IsPositiveInfinity(value))
        {
            SetNumericValue(form, form.Maximum);
            return;
        }

        if (double.IsNegativeInfinity(value) || double.IsNaN(value))
        {
            SetNumericValue(form, form.Minimum);
            return;
        }

        SetNumericValue(form, (decimal)value);
    }

    /// <summary>
    /// Casts the host to Form, so form_base must be a Form. Makes it a centered, fixed-size dialog
    /// without maximize or minimize boxes, hands the logo image and the host to the options
    /// object's DrawBitmapTo, and turns off automatic scaling.
    /// </summary>
    public static void ConfigureDialogForm(IFormHost form_base)
    {
        var t = (Form)form_base;
        t.StartPosition = FormStartPosition.CenterParent;
        t.FormBorderStyle = FormBorderStyle.FixedDialog;
        t.MaximizeBox = false;
        t.MinimizeBox = false;
        AppHost.GetOptions().DrawBitmapTo(RenderDefaults.GetLogoImage(), form_base);
        t.AutoScaleMode = AutoScaleMode.None;
        foreach (Control ctrl in GetFormControls(t))
        {
            // When the settings override is on, each NumericUpDown that already shows decimals
            // takes the configured number of places; inputs with 0 places stay integer-only. With
            // a setting of 3, an input showing 2 places gets 3, and one showing 0 keeps 0.
            if (ctrl is NumericUpDown)
            {
                if (Workspace.GetSettings().NumericInputDecimalsOverride)
                {
                    NumericUpDown i = (NumericUpDown)ctrl;
                    //Overwrite the number of decimals
                    if (i.DecimalPlaces > 0)
                    {
                        i.DecimalPlaces = Workspace.GetSettings().NumericInputDecimals;
                    }
                }
            }
        }
        return;
    }

    public static void PrepareUserControl(UserControl form_base)
    {
        return;
    }

    /// <summary>
    /// Converts Icon to SKBitmap
    /// </summary>
    public static SKBitmap IconToSkBitmap(this Icon icn, int bitmapSize)
    {
        // A new Icon is built at the requested square size, so the icon image closest to that size
        // is used. It is then rendered to a Bitmap, which is disposed after the conversion
        // returns.
        using (var bmp = new Icon(icn, new Size(bitmapSize, bitmapSize)).ToBitmap())
        {
            return ImageToSkBitmap(bmp, false);
        }
    }

    /// <summary>
    /// Converts Image to SKBitmap
    /// </summary>
    public static SKBitmap ImageToSkBitmap(this Image img, bool extractAlfa)
    {
        // A null image gives null.
        if (img == null)
            return null;
        // A 24-bit image is redrawn onto a 32-bit ARGB bitmap so that each pixel has four bytes
        // before the bytes go to DrawingHelpers.CreateBitmapFromBytes with the platform color
        // type. Other formats are passed as they are, so img must then be a Bitmap.
        if (img.PixelFormat == System.Drawing.Imaging.PixelFormat.Format24bppRgb)
        {
            using (var bmp = new Bitmap(img.Width, img.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb))
            {
                using (var g = Graphics.FromImage(bmp))
                {
                    g.DrawImage(img, new Rectangle(0, 0, img.Width, img.Height), new Rectangle(0, 0, img.Width, img.Height), GraphicsUnit.Pixel);
                }

                return DrawingHelpers.CreateBitmapFromBytes(GetBitmapBytes(bmp, false), img.Width, img.Height, SKImageInfo.PlatformColorType);
            }
        }
        else
        {
            return DrawingHelpers.CreateBitmapFromBytes(GetBitmapBytes((Bitmap)img, false), img.Width, img.Height, SKImageInfo.PlatformColorType);
        }
    }

    /// <summary>
    /// Copies the locked pixels row by row into a tightly packed array of w*h*elementSize bytes.
    /// With extractAlfa it instead returns one byte per pixel: the last byte of each.
    /// </summary>
    public static byte[] GetBitmapBytes(Bitmap bitmap, bool extractAlfa)
    {
        var img = bitmap;
        var h = img.Height;
        var w = img.Width;
        var data = img.LockBits(new Rectangle(0, 0, w, h), System.Drawing.Imaging.ImageLockMode.ReadOnly, img.PixelFormat);
        // Bytes per pixel are taken from the row stride. For example, a 10-pixel-wide 32-bit row
        // with stride 40 gives 4.
        var elementSize = data.Stride / w;
        var dstAll = new byte[w * h * elementSize];
        var lineSrc = new byte[w * elementSize];
        for (var y = 0; y < h; y++)
        {
            // Each row starts Stride bytes after the previous one, and only the first
            // w*elementSize bytes of each row are copied, so any row padding is left out.
            System.Runtime.InteropServices.Marshal.Copy(System.IntPtr.Add(data.Scan0, data.Stride * y), lineSrc, 0, lineSrc.Length);
            System.Array.Copy(lineSrc, 0, dstAll, y * w * elementSize, lineSrc.Length);
        }
        // Bits are unlocked before the alpha pass, which reads only the copied array.
        img.UnlockBits(data);
        if (!extractAlfa)
        {
            return dstAll;
        }
        var dst = new byte[w * h];
        for (var x = 0; x < w; x++)
        {
            for (var y = 0; y < h; y++)
            {
                // A 32-bit ARGB pixel is stored in memory as blue, green, red, alpha, so the last
                // byte is alpha. With w=10 and elementSize 4, pixel (2,1) reads dstAll[8+40+3] =
                // dstAll[51] into dst[12].
                var src = (x * elementSize) + (y * w * elementSize) + (elementSize - 1);
                var dInd = x + (y * w);
                dst[dInd] = dstAll[src];
            }
        }
        return dst;
    }

    /// <summary>
    /// Converts SKBitmap to Bitmap
    /// </summary>
    public static Bitmap ToBitmap2(this SKBitmap sk)
    {
        if (sk == null)
        {
            return null;
        }
        // Round-trips through PNG in memory; the stream is rewound to 0 before decoding.
        using (var ms = new System.IO.MemoryStream())
        {
            sk.Encode(ms, SKEncodedImageFormat.Png, 100);
            ms.Position = 0;
            using (var decoded = Image.FromStream(ms))
            {
                // The decoded image is copied into a new Bitmap because an Image from FromStream
                // needs its stream to stay open, and both the stream and the decoded image are
                // disposed here.
                return new Bitmap(decoded);
            }
        }
    }

    /// <summary>
    /// Converts SKBitmap to Bitmap scaling to new Size
    /// </summary>
    public static System.Drawing.Bitmap ToScaledBitmap(this SKBitmap sk, int width, int height)
    {
        if (sk == null)
        {
            return null;
        }
        // The scaled target is disposed after conversion; the Bitmap returned is the separate copy
        // that ToBitmap2 builds.
        using (var target = new SKBitmap(width, height, false))
        {
            sk.ScalePixels(target, SKFilterQuality.High);
            return target.ToBitmap2();
        }
    }

    public static SKColor ToSkColor(this Color a) => new SKColor(a.R, a.G, a.B, a.A);

    /// <summary>
    /// Channels map one to one; ToSkColor above goes the other way.
    /// </summary>
    public static System.Drawing.Color ToDrawingColor(this SKColor a) => System.Drawing.Color.FromArgb((int)a.Alpha, (int)a.Red, (int)a.Green, (int)a.Blue);

    /// <summary>
    /// Converts a hexadecimal string to a System.Drawing.Color instance.
    /// </summary>
    public static Color ParseHexColor(this string hex)
    {
        // A null input is treated as an empty string.
        if (string.IsNullOrEmpty(hex))
        {
            hex = "";
        }
        // A seven-character "#RRGGBB" gets "FF" in place of "#", which makes it fully opaque:
        // "#102030" becomes "FF102030", with alpha 255. Any other length only has "#" removed, so
        // an 8-digit string supplies its own alpha, and 6 digits without "#" parse to alpha 0.
        if (hex.Length.Equals(7))
        {
            hex = hex.Replace("#", "FF");
        }
        return Color.FromArgb(int.Parse(hex.Replace("#", string.Empty), NumberStyles.HexNumber));
    }

    /// <summary>
    /// Converts this Color instance to a hexadecimal string.
    /// </summary>
    public static string ToHexString(this Color a)
    {
        // Color.Empty gives an empty string. Any other color gives "#RRGGBB" with alpha dropped;
        // for example R 16, G 32, B 48 gives "#102030".
        if (a.Equals(Color.Empty))
        {
            return "";
        }
        var color = "#";
        var cod = a.R;
        var text = cod.ToString("X2");
        cod = a.G;
        var text2 = cod.ToString("X2");
        cod = a.B;
        return color + text + text2 + cod.ToString("X2");
    }

    /// <summary>
    /// Builds a two-level tree. Each toolbar group gets a node with Tag "Category", and under it
    /// each visible command gets a node whose Tag holds its command id. Node Text is localized,
    /// while Name keeps the raw text.
    /// </summary>
    public static void PopulateTree(TreeView data, ImageList iconContainer)
    {
        foreach (ToolBarGroup cat in ToolBarRegistry.ToolBarGroups)
        {
            var catNode = new TreeNode(Localize(cat.GetName()));
            catNode.Tag = "Category";
            data.Nodes.Add(catNode);
            var itemList = cat.GetCommands().Where(i => i.IsVisible()).ToList();

            foreach (var i_len in itemList)
            {
                var itemNode = new TreeNode(i_len.GetText());
                itemNode.Tag = i_len.GetCommandId();
                itemNode.Text = Localize(i_len.GetText());
                itemNode.Name = i_len.GetText();

                if (i_len.GetImage() != null)
                {
                    // The command's image is stored in iconContainer under the command id, and
                    // that id is used as both image keys. Commands without an image use the key
                    // "null".
                    iconContainer.Images.Add(i_len.GetCommandId(), i_len.GetImage().ToBitmap2());
                    itemNode.ImageKey = i_len.GetCommandId();
                    itemNode.SelectedImageKey = i_len.GetCommandId();
                }
                else
                {
                    itemNode.ImageKey = "null";
                    itemNode.SelectedImageKey = "null";
                }
                catNode.Nodes.Add(itemNode);
            }
        }

        return;
    }

    // Other names the forms and panels use for the calls above. A form is localized and set up as
    // a dialog; a panel (UserControl) has its children localized and is prepared.
    public static void Apply(Form a, ToolTip d) => LocalizeForm(a, d);
    public static void Init(Form a, ToolTip d) => LocalizeForm(a, d);
    public static void Initialize(Form a, ToolTip d) => LocalizeForm(a, d);
    public static void SetControlLang(Form a, ToolTip d) => LocalizeForm(a, d);
    public static void SetTooltip(Form a, ToolTip d) => LocalizeForm(a, d);
    public static void setOnBack(Form a, ToolTip d) => LocalizeForm(a, d);
    public static void ApplyLanguage(UserControl form, ToolTip d) => LocalizeControlChildren(form, d);
    public static void ApplyToolbarStyle(UserControl form, ToolTip d) => LocalizeControlChildren(form, d);
    public static void InitializeControl(UserControl form, ToolTip d) => LocalizeControlChildren(form, d);
    public static void InitializeForm(UserControl form, ToolTip d) => LocalizeControlChildren(form, d);
    public static void Translate(UserControl form, ToolTip d) => LocalizeControlChildren(form, d);
    public static void UpdateSkinControls(UserControl form, ToolTip d) => LocalizeControlChildren(form, d);
    public static void ApplyTheme(UserControl form, ToolTip d) => LocalizeControlChildren(form, d);
    /// <summary>
    /// The IFormHost overloads set the host up as a dialog and don't localize anything.
    /// </summary>
    public static void ApplyStyle(IFormHost form_base) => ConfigureDialogForm(form_base);
    public static void ApplyTheme(IFormHost form_base) => ConfigureDialogForm(form_base);
    public static void Prepare(IFormHost form_base) => ConfigureDialogForm(form_base);
    public static void apply(IFormHost form_base) => ConfigureDialogForm(form_base);
    public static void center(IFormHost form_base) => ConfigureDialogForm(form_base);
    /// <summary>
    /// The UserControl overloads without a ToolTip route to PrepareUserControl rather than to
    /// localization. ApplyTheme and ApplyLanguage therefore act differently with and without a
    /// ToolTip argument.
    /// </summary>
    public static void ApplyStyle(UserControl form_base) => PrepareUserControl(form_base);
    public static void ApplyTheme(UserControl form_base) => PrepareUserControl(form_base);
    public static void LoadLanguageFile(UserControl form_base) => PrepareUserControl(form_base);
    public static void SetSkinControl(UserControl form_base) => PrepareUserControl(form_base);
    public static void ApplyLanguage(UserControl form_base) => PrepareUserControl(form_base);
    public static void SetTrackBarAdvice(TrackBar form, int value) => SetTrackBarValue(form, value);
    public static void SetDecimalValue(NumericUpDown form, decimal value) => SetNumericValue(form, value);
    public static void SetValue(NumericUpDown form, double value) => SetNumericValueFromDouble(form, value);
    public static void SetValueSafe(NumericUpDown form, double value) => SetNumericValueFromDouble(form, value);
    public static void SetFloatValue(NumericUpDown form, double value) => SetNumericValueFromDouble(form, value);
    public static void SetNumericAdvice(NumericUpDown form, double value) => SetNumericValueFromDouble(form, value);
    public static void DecimalNumericUpDown(NumericUpDown form, double value) => SetNumericValueFromDouble(form, value);
    public static Bitmap ToBitmap(SKBitmap sk) => ToBitmap2(sk);
    public static Bitmap GetImage(SKBitmap sk) => ToBitmap2(sk);
    /// <summary>
    /// ScaleBitmap and ScaleImage convert at the source size; ToScaledBitmap is the method that
    /// resizes.
    /// </summary>
    public static Bitmap ScaleBitmap(SKBitmap sk) => ToBitmap2(sk);
    public static Bitmap ScaleImage(SKBitmap sk) => ToBitmap2(sk);
    public static Bitmap SKBitmapToBitmap(SKBitmap sk) => ToBitmap2(sk);
    public static Bitmap VToBitmap(SKBitmap sk) => ToBitmap2(sk);
    public static SKBitmap VToSK(Image img, bool extractAlfa) => ImageToSkBitmap(img, extractAlfa);
    public static Color ToColor(SKColor a) => ToDrawingColor(a);
}
