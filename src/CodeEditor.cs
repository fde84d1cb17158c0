/*
 * Holds three independent pieces: a WinForms editor control, a quadratic-form value type, and an
 * offscreen picking buffer. The editor pairs a read-only gutter with the code box, and its scroll,
 * caret and text events rebuild the gutter's visible line numbers and recolour the text by line
 * prefixes, comments and two lazily built regular expressions. Quadric stores a symmetric 3x3
 * matrix, a linear vector and a constant; it is built from a plane or by summing others, evaluated
 * at a point, and solved for its lowest point. SelectionBuffer renders the scene into its own
 * framebuffer, reads each pixel back as a 32-bit id, and answers point and rectangle queries,
 * refreshing either at once or on the next query depending on a setting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using SkiaSharp;

/// <summary>
/// The gutter and code box are created in InitializeComponent, so every member that touches them
/// depends on the constructor having run it.
/// </summary>
public sealed class CodeEditor : UserControl
{
    /// <summary>
    /// Extra terms supplied by callers that join the keywords in the highlight pattern; they are
    /// read only when the pattern is first built.
    /// </summary>
    private List<string> words;
    private string[] keywords;
    /// <summary>
    /// Stays null until the first Highlight call builds it; after that BuildPatterns is not run
    /// again, so words set later are not added.
    /// </summary>
    private string pattern;
    /// <summary>
    /// Matches from this regex are coloured orange.
    /// </summary>
    private Regex m_defMatch;
    /// <summary>
    /// Matches from this regex are coloured blue after the orange pass, so blue wins wherever the
    /// two overlap.
    /// </summary>
    private Regex m_exprMatch;
    private IContainer components;
    private RichTextBox m_LeftBox;
    private RichTextBox m_CodeBox;
    #region Functions
    /// <summary>
    /// Win32 call that freezes painting of the given window; passing 0 unlocks it, which Highlight
    /// does as its last step.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("user32", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
    private static extern int LockWindowUpdate(int hWndLock);
    #endregion
    public CodeEditor()
    {
        // Gives the words list a non-null start so BuildPatterns can iterate it even if no caller
        // ever sets words.
        this.SetWords(new System.Collections.Generic.List<System.String>());
        this.keywords = new String[] {
            StringTable.GetString(-1394800822),
            StringTable.GetString(-1394744200),
            StringTable.GetString(-1394800743),
            StringTable.GetString(-1394800745),
            StringTable.GetString(-1394800779),
            StringTable.GetString(-1394800794),
            StringTable.GetString(-1394801633),
            StringTable.GetString(-1394801190),
            StringTable.GetString(-1394800790),
            StringTable.GetString(-1394810612),
            StringTable.GetString(-1394800805),
            StringTable.GetString(-1394799208),
            StringTable.GetString(-1394799224),
            StringTable.GetString(-1394799262),
            StringTable.GetString(-1394799265),
            StringTable.GetString(-1394799285),
            StringTable.GetString(-1394799300),
            StringTable.GetString(-1394796283),
            StringTable.GetString(-1394796229),
            StringTable.GetString(-1394800960),
            StringTable.GetString(-1394800992),
            StringTable.GetString(-1394800913),
            StringTable.GetString(-1394801024),
            StringTable.GetString(-1394744611),
            StringTable.GetString(-1394744654),
            StringTable.GetString(-1394796115),
            StringTable.GetString(-1394796178),
            StringTable.GetString(-1394796150),
            StringTable.GetString(-1394796223),
            StringTable.GetString(-1394744699),
            StringTable.GetString(-1394744730),
            StringTable.GetString(-1394744659),
            StringTable.GetString(-1394744739),
            StringTable.GetString(-1394796063),
            StringTable.GetString(-1394796088),
            StringTable.GetString(-1394796067),
            StringTable.GetString(-1394801049),
            StringTable.GetString(-1394801146),
            StringTable.GetString(-1394801083),
            StringTable.GetString(-1394800646),
            StringTable.GetString(-1394801115),
            StringTable.GetString(-1394800688),
            StringTable.GetString(-1394800713),
        };
        // Must run before the next two lines, which use the boxes it creates; the gutter takes the
        // code font so its rows line up with the code lines.
        this.InitializeComponent();
        this.m_LeftBox.Font = this.m_CodeBox.Font;
        this.UpdateLineNumbers();
    }
    public List<string> GetWords()
    {
        return this.words;
    }
    public void SetWords(System.Collections.Generic.List<System.String> words)
    {
        this.words = words;
    }
    public string GetText()
    {
        // Returns the code with each occurrence of a fixed string swapped for Environment.NewLine;
        // the box's own text is left unchanged.
        return this.m_CodeBox.Text.Replace(StringTable.GetString(-1394827179), Environment.NewLine);
    }
    public void SetText(string text)
    {
        this.m_CodeBox.Text = text;
    }
    private void BuildPatterns()
    {
        // Builds one alternation regex: a fixed opening, then each word and each keyword followed
        // by a separator, then a fixed closing.
        this.pattern = StringTable.GetString(-1394822926);
        foreach (String word in this.GetWords())
        {
            this.pattern = this.pattern + StringTable.GetString(-1394700860) + word + StringTable.GetString(-1394691016);
        }
        foreach (String keyword in this.keywords)
        {
            // Reading keyword[0] requires every keyword to be non-empty; keywords beginning with
            // '$' get an extra fixed piece in front of them.
            if (keyword[0] == '$')
            {
                this.pattern = this.pattern + StringTable.GetString(-1394823880) + keyword + StringTable.GetString(-1394691016);
            }
            else
            {
                this.pattern = this.pattern + keyword + StringTable.GetString(-1394691016);
            }
        }
        // Called once after both loops, so it acts only on the end left by the final entry, not on
        // each one.
        this.pattern = TextUtils.RemoveSuffix(this.pattern, 1);
        this.pattern += StringTable.GetString(-1394822918);
        this.m_defMatch = new Regex(this.pattern);
        // This second pattern is fixed and does not depend on words or keywords.
        this.m_exprMatch = new Regex(StringTable.GetString(-1394700853));
    }
    public void UpdateLineNumbers()
    {
        // A point just inside the top-left corner gives the first visible character and line; the
        // bottom-right of the control's client area gives the last.
        Point position = new Point(3, 3);
        int firstIndex = this.m_CodeBox.GetCharIndexFromPosition(position);
        int firstLine = this.m_CodeBox.GetLineFromCharIndex(firstIndex);
        Rectangle clientRectangle = this.ClientRectangle;
        position.X = clientRectangle.Width;
        clientRectangle = this.ClientRectangle;
        position.Y = clientRectangle.Height;
        int lastIndex = this.m_CodeBox.GetCharIndexFromPosition(position);
        int lastLine = this.m_CodeBox.GetLineFromCharIndex(lastIndex);
        this.m_LeftBox.SelectionAlignment = HorizontalAlignment.Center;
        this.m_LeftBox.Text = string.Empty;
        this.m_LeftBox.Width = this.GetLineNumberWidth();
        int line = firstLine;
        while (line <= lastLine + 2)
        {
            this.m_LeftBox.Text = this.m_LeftBox.Text + (line + 1).ToString() + StringTable.GetString(-1394827179);
            line++;
        }
        // Alignment and indent apply to the current selection, so everything is selected to
        // right-align every number with a 10-pixel indent, then deselected.
        this.m_LeftBox.SelectAll();
        this.m_LeftBox.SelectionAlignment = HorizontalAlignment.Right;
        this.m_LeftBox.SelectionRightIndent = 10;
        this.m_LeftBox.DeselectAll();
    }
    public int GetLineNumberWidth()
    {
        // Fixed value that equals the gutter's designer width and the code box's x offset.
        return 39;
    }
    #region TextBox control events
    private void m_CodeBox_SelectionChanged(object sender, System.EventArgs e)
    {
        // An x of 1 means the caret sits at the start of a line, as after pressing Enter; only
        // then is the gutter rebuilt, keeping most caret moves cheap.
        if (this.m_CodeBox.GetPositionFromCharIndex(this.m_CodeBox.SelectionStart).X == 1)
        {
            this.UpdateLineNumbers();
        }
    }
    private void m_CodeBox_VScroll(object sender, System.EventArgs e)
    {
        this.m_LeftBox.Text = string.Empty;
        this.UpdateLineNumbers();
        this.m_LeftBox.Invalidate();
    }
    private void OnTextChanged(object sender, System.EventArgs e)
    {
        // The gutter is refreshed here only when the text is emptied; other line-count changes
        // rely on the selection and scroll handlers.
        if (this.m_CodeBox.Text == string.Empty)
        {
            this.UpdateLineNumbers();
        }
        this.Highlight();
    }
    public void Highlight()
    {
        // Painting is frozen so the many select-and-colour steps below do not flash on screen.
        LockWindowUpdate(this.Handle.ToInt32());
        int selectionStart = this.m_CodeBox.SelectionStart;
        int lineStart = 0;
        for (int i = 0; i < this.m_CodeBox.Lines.Length; i++)
        {
            if (this.m_CodeBox.Lines[i].StartsWith(StringTable.GetString(-1394801364)))
            {
                // Lines with this prefix get their first 8 characters coloured; the next branch
                // colours 6 characters for a second prefix.
                this.m_CodeBox.Select(lineStart, 8);
                this.m_CodeBox.SelectionColor = Color.DeepPink;
            }
            else if (this.m_CodeBox.Lines[i].StartsWith(StringTable.GetString(-1394801351)))
            {
                this.m_CodeBox.Select(lineStart, 6);
                this.m_CodeBox.SelectionColor = Color.DeepPink;
            }
            else
            {
                // Everything from the first ';' to the end of the line is green: in "mov a ;x",
                // ';' is at index 6, so 2 characters from lineStart + 6 are selected.
                int commentIndex = this.m_CodeBox.Lines[i].IndexOf(';');
                if (commentIndex != -1)
                {
                    this.m_CodeBox.Select(lineStart + commentIndex, this.m_CodeBox.Lines[i].Length - commentIndex);
                    this.m_CodeBox.SelectionColor = Color.Green;
                }
            }
            // The +1 counts the single line-break character between lines in RichTextBox text,
            // keeping lineStart the index of the next line's first character.
            lineStart += this.m_CodeBox.Lines[i].Length + 1;
        }
        if (this.pattern == null)
        {
            this.BuildPatterns();
        }
        // Both regex passes run over the whole text after the line pass, so their colours override
        // the pink and green set above.
        foreach (Match match in this.m_defMatch.Matches(this.m_CodeBox.Text))
        {
            this.m_CodeBox.Select(match.Index, match.Length);
            this.m_CodeBox.SelectionColor = Color.Orange;
        }
        foreach (Match match in this.m_exprMatch.Matches(this.m_CodeBox.Text))
        {
            this.m_CodeBox.Select(match.Index, match.Length);
            this.m_CodeBox.SelectionColor = Color.Blue;
        }
        // Restores the caret with no selection and sets black so text typed next is not left in
        // the last match colour.
        this.m_CodeBox.SelectionStart = selectionStart;
        this.m_CodeBox.SelectionLength = 0;
        this.m_CodeBox.SelectionColor = Color.Black;
        LockWindowUpdate(0);
    }
    /// <summary>
    /// Wired to the gutter's MouseDown: a click there moves focus back to the code box and clears
    /// any selection in the gutter.
    /// </summary>
    private void m_CodeBox_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        this.m_CodeBox.Select();
        this.m_LeftBox.DeselectAll();
    }
    #endregion
    #region Component-Based Design
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    private void InitializeComponent()
    {
        m_LeftBox = new RichTextBox();
        m_CodeBox = new RichTextBox();
        SuspendLayout();
        // 
        // LeftBox
        // 
        this.m_LeftBox.BackColor = Color.WhiteSmoke;
        this.m_LeftBox.BorderStyle = BorderStyle.None;
        this.m_LeftBox.Cursor = Cursors.PanNE;
        this.m_LeftBox.Dock = DockStyle.Left;
        this.m_LeftBox.ForeColor = Color.Gray;
        this.m_LeftBox.Location = new Point(0, 0);
        this.m_LeftBox.Name = StringTable.GetString(-1394700870);
        this.m_LeftBox.ReadOnly = true;
        this.m_LeftBox.ScrollBars = RichTextBoxScrollBars.None;
        this.m_LeftBox.Size = new Size(39, 224);
        this.m_LeftBox.TabIndex = 1;
        this.m_LeftBox.Text = string.Empty;
        this.m_LeftBox.MouseDown += new MouseEventHandler(m_CodeBox_MouseDown);
        // 
        // CodeBox
        // 
        this.m_CodeBox.Anchor = ((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
        this.m_CodeBox.BorderStyle = BorderStyle.None;
        this.m_CodeBox.Font = new Font(StringTable.GetString(-1394700438), 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.m_CodeBox.Location = new Point(39, 0);
        this.m_CodeBox.Name = StringTable.GetString(-1394700910);
        this.m_CodeBox.Size = new Size(517, 224);
        this.m_CodeBox.TabIndex = 2;
        this.m_CodeBox.Text = string.Empty;
        this.m_CodeBox.SelectionChanged += new System.EventHandler(m_CodeBox_SelectionChanged);
        this.m_CodeBox.VScroll += new EventHandler(m_CodeBox_VScroll);
        this.m_CodeBox.TextChanged += new System.EventHandler(OnTextChanged);
        // 
        // CodeEditor
        // 
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.None;
        this.Controls.Add(this.m_CodeBox);
        this.Controls.Add(this.m_LeftBox);
        this.Name = StringTable.GetString(-1394700913);
        this.Size = new Size(556, 224);
        ResumeLayout(false);
    }
    #endregion
}

/// <summary>
/// Evaluate computes vᵀAv + 2b·v + c, where A is the symmetric matrix from the six CoefXX..CoefZZ
/// terms, b is (CoefX, CoefY, CoefZ) and c is Constant.
/// </summary>
internal struct Quadric
{
    public double CoefXX;
    public double CoefXY;
    public double CoefXZ;
    public double CoefYY;
    public double CoefYZ;
    public double CoefZZ;
    public double CoefX;
    public double CoefY;
    public double CoefZ;
    public double Constant;
    public static readonly Quadric Zero;
    /// <summary>
    /// Sets A = nnᵀ, b = −Ap and c = p·Ap, so Evaluate(v) = (n·(v−p))², the squared distance to the
    /// plane when n has length 1; n=(0,0,1), p=(0,0,2), v=(5,5,5) gives 25 − 20 + 4 = 9.
    /// </summary>
    public Quadric(ref Vector34 normal, ref Vector34 point)
    {
        CoefXX = normal.X * normal.X;
        CoefXY = normal.X * normal.Y;
        CoefXZ = normal.X * normal.Z;
        CoefYY = normal.Y * normal.Y;
        CoefYZ = normal.Y * normal.Z;
        CoefZZ = normal.Z * normal.Z;
        // All remaining fields are assigned before MultiplyMatrix is called, as a struct
        // constructor must; MultiplyMatrix reads only the matrix terms already set above.
        CoefX = CoefY = CoefZ = Constant = 0d;
        {
            Vector34 product = MultiplyMatrix(ref point);
            CoefX = -product.X;
            CoefY = -product.Y;
            CoefZ = -product.Z;
            Constant = Vector34.Dot(point, product);
        }
    }
    /// <summary>
    /// Term-by-term sum, so evaluating the result equals the sum of evaluating both inputs.
    /// </summary>
    public Quadric(ref Quadric q0, ref Quadric q1)
    {
        CoefXX = q0.CoefXX + q1.CoefXX;
        CoefXY = q0.CoefXY + q1.CoefXY;
        CoefXZ = q0.CoefXZ + q1.CoefXZ;
        CoefYY = q0.CoefYY + q1.CoefYY;
        CoefYZ = q0.CoefYZ + q1.CoefYZ;
        CoefZZ = q0.CoefZZ + q1.CoefZZ;
        CoefX = q0.CoefX + q1.CoefX;
        CoefY = q0.CoefY + q1.CoefY;
        CoefZ = q0.CoefZ + q1.CoefZ;
        Constant = q0.Constant + q1.Constant;
    }
    /// <summary>
    /// Every term zero, the same values as default(Quadric).
    /// </summary>
    static Quadric()
    {
        Quadric zero;
        zero = default;
        zero.CoefXX = 0d;
        zero.CoefXY = 0d;
        zero.CoefXZ = 0d;
        zero.CoefYY = 0d;
        zero.CoefYZ = 0d;
        zero.CoefZZ = 0d;
        zero.CoefX = 0d;
        zero.CoefY = 0d;
        zero.CoefZ = 0d;
        zero.Constant = 0d;
        Zero = zero;
    }
    /// <summary>
    /// Adds w times every term of q in place; w = 0 leaves this unchanged and a negative w
    /// subtracts.
    /// </summary>
    public void AddScaled(double w, ref Quadric q)
    {
        CoefXX += w * q.CoefXX;
        CoefXY += w * q.CoefXY;
        CoefXZ += w * q.CoefXZ;
        CoefYY += w * q.CoefYY;
        CoefYZ += w * q.CoefYZ;
        CoefZZ += w * q.CoefZZ;
        CoefX += w * q.CoefX;
        CoefY += w * q.CoefY;
        CoefZ += w * q.CoefZ;
        Constant += w * q.Constant;
    }
    public double Evaluate(ref Vector34 v)
    {
        double rowX = this.CoefXX * v.X + this.CoefXY * v.Y + this.CoefXZ * v.Z;
        double rowY = this.CoefXY * v.X + this.CoefYY * v.Y + this.CoefYZ * v.Z;
        double rowZ = this.CoefXZ * v.X + this.CoefYZ * v.Y + this.CoefZZ * v.Z;
        return v.X * rowX + v.Y * rowY + v.Z * rowZ + 2d * (v.X * this.CoefX + v.Y * this.CoefY + v.Z * this.CoefZ) + this.Constant;
    }
    /// <summary>
    /// Returns A·v using only the six matrix terms.
    /// </summary>
    private Vector34 MultiplyMatrix(ref Vector34 v)
    {
        double x = this.CoefXX * v.X + this.CoefXY * v.Y + this.CoefXZ * v.Z;
        double y = this.CoefXY * v.X + this.CoefYY * v.Y + this.CoefYZ * v.Z;
        double z = this.CoefXZ * v.X + this.CoefYZ * v.Y + this.CoefZZ * v.Z;
        return new Vector34(x, y, z);
    }
    /// <summary>
    /// Setting the gradient 2Av + 2b to zero gives v = −A⁻¹b; the m values are cofactors of the
    /// symmetric A, and det is expanded along its first row.
    /// </summary>
    public bool TryFindMinimum(ref Vector34 v)
    {
        double det;
        double m00 = this.CoefZZ * this.CoefYY - this.CoefYZ * this.CoefYZ;
        double m01 = this.CoefXZ * this.CoefYZ - this.CoefZZ * this.CoefXY;
        double m02 = this.CoefXY * this.CoefYZ - this.CoefXZ * this.CoefYY;
        double m11 = this.CoefZZ * this.CoefXX - this.CoefXZ * this.CoefXZ;
        double m12 = this.CoefXY * this.CoefXZ - this.CoefXX * this.CoefYZ;
        double m22 = this.CoefXX * this.CoefYY - this.CoefXY * this.CoefXY;
        det = this.CoefXX * m00 + this.CoefXY * m01 + this.CoefXZ * m02;
        // Determinants at or below this threshold count as singular: the method returns false and
        // leaves v unchanged, as for a single-plane quadric, whose rank-1 matrix has det 0.
        if (Math.Abs(det) > 2.220446049250313e-13)
        {
            det = 1d / det;
            m00 *= det;
            m01 *= det;
            m02 *= det;
            m11 *= det;
            m12 *= det;
            m22 *= det;
            double x = m00 * this.CoefX + m01 * this.CoefY + m02 * this.CoefZ;
            double y = m01 * this.CoefX + m11 * this.CoefY + m12 * this.CoefZ;
            double z = m02 * this.CoefX + m12 * this.CoefY + m22 * this.CoefZ;
            v = new Vector34(-x, -y, -z);
            return true;
        }
        return false;
    }
}

/// <summary>
/// Initialize or Resize must run before any query; handles of -1 mean no framebuffer objects exist.
/// </summary>
internal sealed class SelectionBuffer : IDisposable
{
    /// <summary>
    /// One id per pixel, row-major in the order the pixels are read back, so row 0 is the
    /// framebuffer's bottom row.
    /// </summary>
    private uint[] mSelection;
    private byte[] arr;
    private int backupW;
    private int backupH;
    /// <summary>
    /// Set when the ids are stale and the redraw is deferred until the next query.
    /// </summary>
    private bool delayUpdate;
    private int Framebuffer = -1;
    private int Renderbuffer = -1;
    private int RenderTexture = -1;
    public SelectionBuffer()
    {
    }
    public void Initialize(int w, int h)
    {
        // Releases any earlier framebuffer objects before new ones replace their handles.
        Dispose();
        backupW = w;
        backupH = h;
        mSelection = new uint[backupW * backupH];
        arr = new byte[backupW * backupH * 4];
        AppHost.GetClock().GenFramebuffers(1, out Framebuffer);
        AppHost.GetClock().BindFramebuffer(FramebufferTarget.Framebuffer, Framebuffer);
        AppHost.GetClock().GenRenderbuffers(1, out RenderTexture);
        AppHost.GetClock().BindRenderbuffer(RenderbufferTarget.Renderbuffer, RenderTexture);
        // One byte per RGBA channel, so each pixel maps to exactly one 32-bit id.
        AppHost.GetClock().RenderbufferStorage(RenderbufferTarget.Renderbuffer, RenderbufferFormat.Rgba8, backupW, backupH);
        AppHost.GetClock().FramebufferRenderbuffer(FramebufferTarget.Framebuffer, FramebufferAttachment.ColorAttachment0, RenderbufferTarget.Renderbuffer, RenderTexture);
        AppHost.GetClock().GenRenderbuffers(1, out Renderbuffer);
        AppHost.GetClock().BindRenderbuffer(RenderbufferTarget.Renderbuffer, Renderbuffer);
        AppHost.GetClock().RenderbufferStorage(RenderbufferTarget.Renderbuffer, RenderbufferFormat.DepthStencil, backupW, backupH);
        AppHost.GetClock().FramebufferRenderbuffer(FramebufferTarget.Framebuffer, FramebufferAttachment.DepthStencilAttachment, RenderbufferTarget.Renderbuffer, Renderbuffer);
        // Unbinding sends normal drawing back to the default framebuffer.
        AppHost.GetClock().BindFramebuffer(FramebufferTarget.Framebuffer, 0);
    }
    public uint GetIdAt(int x, int y)
    {
        // Out-of-range points return uint.MaxValue, the same id a cleared pixel reads back as.
        if (x >= backupW || y >= backupH || y < 0 || x < 0)
        {
            return uint.MaxValue;
        }
        if (delayUpdate && !Workspace.GetSettings().SelectionBufferDirectUpdated)
        {
            Update();
        }
        // Row-major index: with backupW 800, pixel (10, 2) is entry 1610.
        int num = y * backupW + x;
        return mSelection[num];
    }
    public HashSet<uint> CollectIds(int x, int y, int w, int h)
    {
        if (delayUpdate && !Workspace.GetSettings().SelectionBufferDirectUpdated)
        {
            Update();
        }
        // Negative sizes are flipped to start at the other corner, so x=10, w=-4 becomes x=6, w=4;
        // the clamps below then cut to the buffer, so x=-3, w=10 becomes x=0, w=7.
        if (h < 0)
        {
            y += h;
            h *= -1;
        }
        if (w < 0)
        {
            x += w;
            w *= -1;
        }
        if (x < 0)
        {
            w += x;
            x = 0;
        }
        if (y < 0)
        {
            h += y;
            y = 0;
        }
        if (x + w > backupW)
        {
            w = backupW - x;
        }
        if (y + h > backupH)
        {
            h = backupH - y;
        }
        // A rectangle wholly outside the buffer leaves w or h at or below zero, so the loops do
        // not run and the set is empty.
        HashSet<uint> hashSet = new HashSet<uint>();
        for (int i = x; i < x + w; i++)
        {
            for (int j = y; j < y + h; j++)
            {
                int num = j * backupW + i;
                // Ids below Workspace.GetCurrentId() are always kept. The second, higher bound applies only
                // in the Supports stage.
                if (mSelection[num] < Workspace.GetCurrentId() || (Workspace.PrintStageCurrent == Workspace.ToolKind.Supports && mSelection[num] < 4228250625u))
                {
                    hashSet.Add(mSelection[num]);
                }
            }
        }
        return hashSet;
    }
    public void Resize(int w, int h)
    {
        // Reallocates only when the size changes; otherwise the existing buffers are kept.
        if (backupW != w || backupH != h)
        {
            Initialize(w, h);
        }
        // In direct mode nothing is redrawn here; the ids change only when Refresh calls Update.
        if (!Workspace.GetSettings().SelectionBufferDirectUpdated)
        {
            delayUpdate = true;
        }
    }
    private void Update()
    {
        bool isShowingTools = Workspace.isShowingTools;
        // Forced on for the picking render and restored from the saved value at the end.
        Workspace.isShowingTools = true;
        AppHost.GetClock().BindFramebuffer(FramebufferTarget.Framebuffer, Framebuffer);
        // Clearing to all-ones makes every background pixel read back as uint.MaxValue.
        AppHost.GetClock().ClearColor(1, 1, 1, 1);
        AppHost.GetClock().Clear(ClearMask.ColorBufferBit | ClearMask.DepthBufferBit | ClearMask.StencilBufferBit);
        AppHost.GetClock().DrawBuffer(DrawBufferMode.Back);
        AppHost.GetClock().Enable(Capability.CullFace);
        // Multisampling would blend edge pixels between neighbouring ids, producing values that
        // match no object.
        AppHost.GetClock().Disable(Capability.Multisample);
        Workspace.DrawPartsForPicking();
        Workspace.ResetAllParts();
        Workspace.DrawAttachmentsForPicking();
        Workspace.ResetSupports();
        // The gumball is drawn into the ids only while something is selected.
        if (Workspace.ActiveSession.GetSelectionCount() > 0)
        {
            Workspace.ActiveSession.DrawGumball(true);
        }
        DrawMarks();
        AppHost.GetClock().ReadBuffer(DrawBufferMode.ColorAttachment0);
        AppHost.GetClock().ReadPixels<byte>(0, 0, backupW, backupH, PixelFormat.Rgba, PixelType.UnsignedByte, arr);
        for (int i = 0; i < mSelection.Length; i++)
        {
            // Bytes are packed little-endian with red lowest: R=5, G=1, B=0, A=0 gives id 261.
            mSelection[i] = arr[i * 4] | ((uint)arr[i * 4 + 1] << 8) | ((uint)arr[i * 4 + 2] << 16) | ((uint)arr[i * 4 + 3] << 24);
        }
        AppHost.GetClock().BindFramebuffer(FramebufferTarget.Framebuffer, 0);
        Workspace.isShowingTools = isShowingTools;
        // Multisampling is turned back on only when the anti-aliasing setting is non-zero.
        if ((int)Workspace.GetSettings().AntiAliasingInterface != 0)
        {
            AppHost.GetClock().Enable(Capability.Multisample);
        }
        delayUpdate = false;
    }
    /// <summary>
    /// The tools' marks, grey in the scene and their ids here: the critical-area tool's marked
    /// faces (so a click on one unmarks it) and the picked points.
    /// </summary>
    internal static void DrawMarks()
    {
        // Marked triangles are drawn only in the Supports and TriangleSelection stages; picked
        // points are drawn in any stage.
        if (AppHost.GetStorage().Canvas.SelectedTriangles.GetCount() > 0 && (Workspace.PrintStageCurrent == Workspace.ToolKind.Supports || Workspace.PrintStageCurrent == Workspace.ToolKind.TriangleSelection))
        {
            AppHost.GetStorage().Canvas.SelectedTriangles.Draw(Matrix4.IdentityMatrix, DrawingHelpers.ToNormalizedVector4(SKColors.Gray));
        }
        if (AppHost.GetStorage().Canvas.PickedPoints.GetItemCount() > 0)
        {
            AppHost.GetStorage().Canvas.PickedPoints.Draw(Matrix4.IdentityMatrix, DrawingHelpers.ToNormalizedVector4(SKColors.Gray), 20f);
        }
    }
    public void Refresh()
    {
        // Direct mode redraws at once; otherwise the buffer is marked stale for the next query.
        if (Workspace.GetSettings().SelectionBufferDirectUpdated)
        {
            Update();
        }
        else
        {
            delayUpdate = true;
        }
    }
    public void SaveDebugImage()
    {
        byte[] array = new byte[mSelection.Length * 4];
        for (int i = 0; i < mSelection.Length; i++)
        {
            Rgba8 color = new Rgba8(BitConverter.GetBytes(mSelection[i]));
            // Channels are reordered into Bgra8888 layout and alpha is forced opaque so every id
            // shows; the bitmap is flipped because rows were read bottom-up.
            array[i * 4] = color.Blue;
            array[i * 4 + 1] = color.Green;
            array[i * 4 + 2] = color.Red;
            array[i * 4 + 3] = byte.MaxValue;
        }
        SKBitmap sKBitmap = DrawingHelpers.CreateBitmapFromBytes(array, backupW, backupH, SKColorType.Bgra8888);
        DrawingHelpers.FlipVertical(sKBitmap);
        using FileStream fileStream = new FileStream(Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + StringTable.GetString(-1394791761), FileMode.OpenOrCreate);
        sKBitmap.Encode(SKEncodedImageFormat.Png, 100).SaveTo(fileStream);
    }
    public void Dispose()
    {
        // Framebuffer still -1 means Initialize never ran, so there is nothing to delete.
        if (Framebuffer != -1)
        {
            AppHost.GetClock().DeleteFramebuffer(Framebuffer);
            AppHost.GetClock().DeleteRenderbuffer(Renderbuffer);
            AppHost.GetClock().DeleteRenderbuffer(RenderTexture);
        }
    }
}
