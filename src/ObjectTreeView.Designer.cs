using BrightIdeasSoftware;

partial class ObjectTreeView
{
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    private BrightIdeasSoftware.TreeListView myTLVLayOuts;
    private OLVColumn myOlv1;
    private OLVColumn myOlv2;
    private OLVColumn myOlv5;
    private OLVColumn myOlv3;
    private OLVColumn myOlv4;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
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
        this.components = new System.ComponentModel.Container();
        this.myTLVLayOuts = new BrightIdeasSoftware.TreeListView();
        this.myOlv1 = new BrightIdeasSoftware.OLVColumn();
        this.myOlv2 = new BrightIdeasSoftware.OLVColumn();
        this.myOlv5 = new BrightIdeasSoftware.OLVColumn();
        this.myOlv3 = new BrightIdeasSoftware.OLVColumn();
        this.myOlv4 = new BrightIdeasSoftware.OLVColumn();
        ((System.ComponentModel.ISupportInitialize)(this.myTLVLayOuts)).BeginInit();
        this.SuspendLayout();
        // 
        // myTLVLayOuts
        // 
        this.myTLVLayOuts.AllColumns.Add(this.myOlv1);
        this.myTLVLayOuts.AllColumns.Add(this.myOlv2);
        this.myTLVLayOuts.AllColumns.Add(this.myOlv5);
        this.myTLVLayOuts.AllColumns.Add(this.myOlv3);
        this.myTLVLayOuts.AllColumns.Add(this.myOlv4);
        this.myTLVLayOuts.CellEditUseWholeCell = false;
        this.myTLVLayOuts.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
        this.myOlv1,
        this.myOlv2,
        this.myOlv5,
        this.myOlv3,
        this.myOlv4});
        this.myTLVLayOuts.Cursor = System.Windows.Forms.Cursors.Default;
        this.myTLVLayOuts.Dock = System.Windows.Forms.DockStyle.Fill;
        this.myTLVLayOuts.Location = new System.Drawing.Point(0, 0);
        this.myTLVLayOuts.Name = StringTable.GetString(-1394780172);
        this.myTLVLayOuts.ShowGroups = false;
        this.myTLVLayOuts.Size = new System.Drawing.Size(439, 165);
        this.myTLVLayOuts.TabIndex = 1;
        this.myTLVLayOuts.UseCompatibleStateImageBehavior = false;
        this.myTLVLayOuts.View = System.Windows.Forms.View.Details;
        this.myTLVLayOuts.VirtualMode = true;
        // 
        // myOlv1
        // 
        this.myOlv1.AspectName = StringTable.GetString(-1394780192);
        this.myOlv1.FillsFreeSpace = true;
        this.myOlv1.Text = StringTable.GetString(-1394780207);
        this.myOlv1.Width = 200;
        // 
        // myOlv2
        // 
        this.myOlv2.AspectName = StringTable.GetString(-1394844736);
        this.myOlv2.Text = "";
        this.myOlv2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.myOlv2.Width = 26;
        // 
        // myOlv5
        // 
        this.myOlv5.AspectName = StringTable.GetString(-1394859629);
        this.myOlv5.Text = "";
        this.myOlv5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.myOlv5.Width = 26;
        // 
        // myOlv3
        // 
        this.myOlv3.CellVerticalAlignment = System.Drawing.StringAlignment.Center;
        this.myOlv3.Text = "";
        this.myOlv3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.myOlv3.Width = 26;
        // 
        // myOlv4
        // 
        this.myOlv4.Text = "";
        this.myOlv4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.myOlv4.Width = 26;
        // 
        // ObjectTreeView
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        this.AutoSize = true;
        this.Controls.Add(this.myTLVLayOuts);
        this.Name = StringTable.GetString(-1394779733);
        this.Size = new System.Drawing.Size(439, 165);
        ((System.ComponentModel.ISupportInitialize)(this.myTLVLayOuts)).EndInit();
        this.ResumeLayout(false);
    }

    #endregion
}
