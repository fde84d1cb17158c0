using System;
using System.Collections.Generic;
using System.Linq;
using SkiaSharp;
using System.IO;
using System.Windows.Forms;


sealed class PolarChart : LayerItem
{
    private Dictionary<int, List<Intersection>> Mappeds;
    private MeshRenderer Params;
    private MeshRenderer Limits;
    private LineBatch PointPolygons;
    public PolarChart(int zs, float zmin, float zmax, string text = null) : base(zs, zmin, zmax, text)
    {
        Mappeds = new Dictionary<int, List<Intersection>>();
    }
    public override string ExpandTokens(string fileName, Annotation annotation)
    {
        return base.ExpandTokens(fileName, annotation) + ".cylinder";
    }
    public void SaveData(Stream stream, MachineParams @params)
    {
        Intersection it;
        int z;
        StreamWriter sw = new StreamWriter(stream);
        try
        {
            sw.WriteLine("TotalSize={0}", this.GetByteCount());
            foreach(int i in Mappeds.Keys)
            {
                z = i;
                sw.WriteLine("Level {0}",z);
                foreach (Intersection d in Mappeds[z])
                {
                    it = d;
                    sw.WriteLine("{0} {1} {2}",it.Radius,it.AngleStart,it.AngleEnd);
                }
            }
        }
        finally
        {
            sw.Dispose(); 
        }
        if(@params.PreviewEnabled)
        {
            //Create PNG with the limits image
            double radius = @params.MinRadiusZ + (@params.MaxAngleZ - 0.5f) * @params.LayerHeight;
            // The circumference divided by XYResolution gives the pixel count; with radius 11.75
            // and resolution 0.05 this is about 1476 columns.
            int w = (int)((Math.PI * 2 * radius) / @params.XYResolution);
            int HSlice = @params.MaxAngleZ;
            string name = GetLabel().Replace(".cylinder", ".png");
            byte[] buffer = new byte[w];
            using (FileStream fs = new FileStream(@params.OutputPath + @"\" + name, FileMode.Create))
            {
                Hjg.Pngcs.ImageInfo ig = new Hjg.Pngcs.ImageInfo(w, HSlice, 8, false, true, false);
                Hjg.Pngcs.PngWriter png = new Hjg.Pngcs.PngWriter(fs, ig);

                int txtrow = 0;
                // Rows are written from the highest level down, so level MaxAngleZ-1 becomes the
                // first image row and level 0 the last.
                for (int y = HSlice - 1; y >= 0; y--)
                {
                    Array.Clear(buffer, 0, buffer.Length);
                    // This indexer needs a list for every level from 0 to MaxAngleZ-1;
                    // ComputeSegments adds one per level, even an empty one.
                    foreach (Intersection i in Mappeds[y])
                    {
                        // Angles from Atan2 lie in [-PI, PI], so adding PI and dividing by 2*PI
                        // maps them to [0, 1) of the row width; an angle of 0 lands at column w/2.
                        int start_x = (int)(((i.AngleStart + Math.PI) / (2 * Math.PI)) * w);
                        int end_x = (int)(((i.AngleEnd + Math.PI) / (2 * Math.PI)) * w);
                        // An arc whose end angle is below its start angle gives end_x < start_x,
                        // so nothing is filled for it in this row.
                        for (int x = start_x; x < end_x; x++)
                        {
                            buffer[x] = 0xff;
                        }
                    }

                    png.WriteRowByte(buffer, txtrow);
                    txtrow++;
                }
                png.End();
            }
        }
    }

    public void LoadData(Stream stream, MachineParams @params)
    {
        StreamReader sr = new StreamReader(stream);
        try
        {
            List<Intersection> Points = new List<Intersection>();
            int Z=-1;
            while (!sr.EndOfStream)
            {
                string data = sr.ReadLine();
                if (data.StartsWith(StringTable.Get(-1394806882)))
                {
                    continue;
                }
                // The reader expects "level=" and "raw=" prefixes, while SaveData writes "Level "
                // and bare numbers, so the two formats are not the same.
                if (data.StartsWith("level="))
                {
                    // Z stays -1 until the first level header, so arcs read before any header are
                    // not stored on their own.
                    if (Z != -1)
                    {
                        Mappeds.Add(Z, Points);
                    }
                    Z = int.Parse(data.Replace("level=", string.Empty));
                    Points = new List<Intersection>();
                }
                else if (data.StartsWith("raw="))
                {
                    data = data.Replace("raw=", string.Empty);
                    string[] list = data.Split(' ');
                    double radius = double.Parse(list[0]);
                    double start = double.Parse(list[1]);
                    double end = double.Parse(list[2]);
                    Intersection p = new Intersection(start, end, radius);
                    Points.Add(p);
                }
            }
            // The last level has no following header, so it is added here after the loop; this
            // runs even when no header was read, which adds key -1.
            Mappeds.Add(Z, Points);
        }
        finally
        {
            sr.Dispose();
        }
    }
    /// <summary>
    /// Compute the arcs of every level.
    /// </summary>
    /// <param name="params"></param>
    public void ComputeSegments(MachineParams @params)
    {
        int t, n;
        DoublePair p1, p2;
        Point2D pt1, pt2;
        IntersectionResult intersect;
        List<Intersection> list;
        foreach (Contour c in GetLayers())
        {
            c.UpdatePolar();
        }
        List<PolarCrossing> allpunts = new List<PolarCrossing>();
        Mappeds = new Dictionary<int, List<Intersection>>();
        // Level i uses the circle through the middle of its band, at MinRadiusZ + (i + 0.5) *
        // LayerHeight.
        for (int level = 0; level < @params.MaxAngleZ; level++)
        {
            float radius = @params.MinRadiusZ + (0.5f + level) * @params.LayerHeight;
            list = new List<Intersection>();
            allpunts.Clear();
            foreach (Contour z in GetLayers())
            {
                for (t = 0; t < z.PolarPoints.Count; t++)
                {
                    n = t == z.PolarPoints.Count - 1 ? 0 : t + 1;
                    p1 = z.PolarPoints[t];
                    p2 = z.PolarPoints[n];
                    pt1 = z.Points[t];
                    pt2 = z.Points[n];
                    // An edge that goes from inside the circle to outside crosses it once; that
                    // crossing is marked as the start of an inside run.
                    if (p1.X < radius && p2.X > radius)
                    {
                        intersect = GeometryIntersections.IntersectLineCircle(radius, pt1, pt2, Point2D.Origin);
                        if (intersect.Type == 1)
                        {
                            DoublePair crossing = new DoublePair(intersect.Start.Length(), Math.Atan2(intersect.Start.Y, intersect.Start.X));
                            allpunts.Add(new PolarCrossing(crossing, true));
                        }
                    }
                    else if (p1.X > radius && p2.X < radius)
                    {
                        intersect = GeometryIntersections.IntersectLineCircle(radius, pt1, pt2, Point2D.Origin);
                        if (intersect.Type == 1)
                        {
                            DoublePair crossing = new DoublePair(intersect.Start.Length(), Math.Atan2(intersect.Start.Y, intersect.Start.X));
                            allpunts.Add(new PolarCrossing(crossing, false));
                        }
                    }
                    else if (p1.X > radius && p2.X > radius)
                    {
                        if (Geometry2.ClosestPoint(pt1, pt2, Point2D.Origin).Length() < radius)
                        {
                            intersect = GeometryIntersections.IntersectLineCircle(radius, pt1, pt2, Point2D.Origin);
                            if (intersect.Type == 2)
                            {
                                DoublePair first = new DoublePair(intersect.Start.Length(), Math.Atan2(intersect.Start.Y, intersect.Start.X));
                                DoublePair second = new DoublePair(intersect.End.Length(), Math.Atan2(intersect.End.Y, intersect.End.X));
                                Point2D middle = (intersect.Start + intersect.End) / 2d;
                                // The side of pt2 against the line from the origin to the chord
                                // midpoint gives the edge's direction, and with it which crossing
                                // opens a run and which closes it.
                                if (Geometry2.IsLeft(Point2D.Origin, middle, pt2))
                                {
                                    if (Geometry2.IsLeft(Point2D.Origin, middle, intersect.Start))
                                    {
                                        allpunts.Add(new PolarCrossing(second, false));
                                        allpunts.Add(new PolarCrossing(first, true));
                                    }
                                    else
                                    {
                                        allpunts.Add(new PolarCrossing(first, false));
                                        allpunts.Add(new PolarCrossing(second, true));
                                    }
                                }
                                else if (Geometry2.IsLeft(Point2D.Origin, middle, intersect.Start))
                                {
                                    allpunts.Add(new PolarCrossing(second, true));
                                    allpunts.Add(new PolarCrossing(first, false));
                                }
                                else
                                {
                                    allpunts.Add(new PolarCrossing(first, true));
                                    allpunts.Add(new PolarCrossing(second, false));
                                }
                            }
                        }
                    }
                }
            }

            // A level with no crossings keeps an empty list. Ends lying exactly on the radius
            // match none of the strict comparisons above, so they add no crossing.
            if (allpunts.Count > 0)
            {
                // After sorting by angle the crossings alternate between start and end.
                allpunts = allpunts.OrderBy(p => p.Point.Y).ToList();
                // If the first crossing is an end, the run that contains angle -PI wraps around;
                // moving the last crossing to the front pairs it with that end, so that arc has
                // start > end.
                if (!allpunts[0].StartIsInside)
                {
                    PolarCrossing groc = allpunts[allpunts.Count - 1];
                    allpunts.RemoveAt(allpunts.Count - 1);
                    allpunts.Insert(0, groc);
                }

                // Crossings are paired two by two; when the count is odd, the last one is dropped.
                for (int count = 0; count < allpunts.Count / 2; count++)
                {
                    int st = count * 2;
                    int end = (count * 2) + 1;
                    list.Add(new Intersection(allpunts[st].Point.Y, 
                                            allpunts[end].Point.Y, 
                                            radius));
                }
            }
            Mappeds.Add(level, list);
        }
    }
    public override long GetByteCount()
    {
        // The estimate counts 8 bytes for each of the two coordinates of every contour point.
        // Example: 1000 points give 16000.
        int Value = GetLayers().Sum(c => c.Points.Count);
        return Value * 8 * 2;
    }
    /// <summary>
    /// Debug the cutting points
    /// </summary>
    /// <param name="params"></param>
    public void BuildLayers(MachineParams @params)
    {
        // The line buffers are built once and reused for later draws until Params is no longer
        // filled.
        if (Params == null || !Params.HasPrimaryHandle())
        {
            Params = new MeshRenderer();
            Limits = new MeshRenderer();
            PointPolygons = new LineBatch();

            int num = Mappeds.Sum(k => k.Value.Count);
            var td = new Vector33[num];
            var pp = new Vector33[num];

            List<LineSegment2> performance = new List<LineSegment2>(td.Length * 10);

            double resolution = 0.05;
            int t = 0;
            foreach (int k in Mappeds.Keys)
            {
                foreach (Intersection d in Mappeds[k])
                {
                    Vector33 param = PointConverter.ToVector(new Vector34(d.Radius * Math.Cos(d.AngleStart), d.Radius * Math.Sin(d.AngleStart), GetOrigin()));
                    Vector33 horizontallimit = PointConverter.ToVector(new Vector34(d.Radius * Math.Cos(d.AngleEnd), d.Radius * Math.Sin(d.AngleEnd), GetOrigin()));
                    td[t] = param;
                    pp[t] = horizontallimit;
                    t++;

                    double angle = d.AngleEnd - d.AngleStart;
                    // A wrapped arc (start > end) has a negative span, and adding a full turn
                    // makes it positive.
                    if (angle < 0)//some border cases may appear
                        angle += Math.PI * 2;
                    // This value is the span as a fraction of a full turn times the radius; it
                    // sets the number of steps of size resolution. Example: a half turn at radius
                    // 10 gives 5, which is 100 steps.
                    double radius = (angle / (2 * Math.PI)) * d.Radius;
                    if (radius <= resolution)
                    {
                        performance.Add(new LineSegment2(param, horizontallimit));
                    }
                    else
                    {
                        int steps = (int)(radius / resolution);
                        // Each step rotates about the Z axis through the origin by span/steps, so
                        // the points stay on the arc's circle.
                        Matrix4 separation = Matrix4.RotationZ((float)(angle / steps));
                        var param2 = param;
                        for (int i = 0; i < steps; i++)
                        {
                            var end = Vector33.Transform(param2, separation);
                            performance.Add(new LineSegment2(param2, end));
                            param2 = end;
                        }
                        // Truncating to steps can leave a short remainder, so a last segment
                        // closes the arc at its exact end point.
                        performance.Add(new LineSegment2(param2, horizontallimit));
                    }
                }
            }

            Params.UploadVertices(td);
            Limits.UploadVertices(pp);
            PointPolygons.UploadVertices(performance);
        }
        Params.DrawBatch(Matrix4.Identity, DrawingHelpers.ToNormalizedVector4(SKColors.Green), 3f);
        Limits.DrawBatch(Matrix4.Identity, DrawingHelpers.ToNormalizedVector4(SKColors.Red), 3f);
        PointPolygons.Render(Matrix4.Identity, DrawingHelpers.ToNormalizedVector4(SKColors.Blue), 2f);
    }
    /// <summary>
    /// Free memory
    /// </summary>
    public override void Dispose()
    {
        if (Params != null)
        {
            if (Params.HasPrimaryHandle())
            {
                Params.ScheduleRelease();
            }
        }
        if (Limits != null && Limits.HasPrimaryHandle())
            Limits.ScheduleRelease();

        if (PointPolygons != null && PointPolygons.HasPrimaryHandle())
            PointPolygons.ScheduleRelease();
    }
}

public sealed class MessageDialog2 : FormBase, IFileSettings, IInteractive, IFormHost
{
    private System.ComponentModel.IContainer components;

    private System.Windows.Forms.Button btnCancel;

    private System.Windows.Forms.Button btnStop;

    private System.Windows.Forms.Label lblMessage;

    private System.Windows.Forms.TextBox txtMessage;
    public MessageDialog2()
    {
        this.InitializeComponent();
        ControlHelper.Apply(this, null);
        ControlHelper.ConfigureDialogForm(this);
    }

    public string OkButtonText
    {
        set
        {
            this.btnStop.Text = value;
        }
    }

    public string BodyText
    {
        set
        {
            this.txtMessage.Text = value;
        }
    }

    /// <summary>
    /// Hiding the Cancel button and the label leaves only the OK button and the message box.
    /// </summary>
    public void SetControlsVisible(bool value)
    {
        this.btnCancel.Visible = value;
        this.lblMessage.Visible = value;
    }

    /// <summary>
    /// ShowDialog blocks until the dialog closes, so BringToFront runs only after it is gone.
    /// </summary>
    void IFormHost.ShowDialog()
    {
        base.ShowDialog();
        base.BringToFront();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.btnCancel = new System.Windows.Forms.Button();
        this.btnStop = new System.Windows.Forms.Button();
        this.lblMessage = new System.Windows.Forms.Label();
        this.txtMessage = new System.Windows.Forms.TextBox();

        base.SuspendLayout();


        // btnCancel
        this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btnCancel.Location = new System.Drawing.Point(12, 329);
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Size = new System.Drawing.Size(118, 23);
        this.btnCancel.TabIndex = 3;
        this.btnCancel.Text = "btnCancel";
        this.btnCancel.UseVisualStyleBackColor = true;

        this.btnStop.DialogResult = System.Windows.Forms.DialogResult.OK; 
        this.btnStop.Location = new System.Drawing.Point(554, 329);
        this.btnStop.Name = "btnStop";
        this.btnStop.Size = new System.Drawing.Size(118, 23);
        this.btnStop.TabIndex = 2;
        this.btnStop.Text = "btnStop";
        this.btnStop.UseVisualStyleBackColor = true;

        this.lblMessage.AutoSize = true;
        this.lblMessage.Location = new System.Drawing.Point(12, 18);
        this.lblMessage.Name = "lblMessage";
        this.lblMessage.Size = new System.Drawing.Size(118, 13);
        this.lblMessage.TabIndex = 4;
        this.lblMessage.Text = "lblMessage";

        this.txtMessage.Location = new System.Drawing.Point(12, 48);
        this.txtMessage.Multiline = true;
        this.txtMessage.Name = "txtMessage";
        this.txtMessage.ReadOnly = true;
        this.txtMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        this.txtMessage.Size = new System.Drawing.Size(660, 263);
        this.txtMessage.TabIndex = 5;

        // FormMessageDlg
        base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        base.ClientSize = new System.Drawing.Size(684, 364);
        base.ControlBox = false;
        base.Controls.Add(this.txtMessage);
        base.Controls.Add(this.lblMessage);
        base.Controls.Add(this.btnCancel);
        base.Controls.Add(this.btnStop);
        base.Name = "FormMessageDlg";
        this.Text = "FormMessageDlg";
        base.TopMost = true;
        base.ResumeLayout(false);
        base.PerformLayout();
    }

    void IFormHost.Show()
    {
        base.Show();
    }

    void IFormHost.Close()
    {
        base.Close();
    }

    object IFormHost.Invoke(Delegate monitorDelegate)
    {
        object obj = base.Invoke(monitorDelegate);
        return obj;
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
