/*
 * Implements a WinForms dialog that other code drives through plain getter, setter and handler
 * methods instead of touching its controls directly. Each Add/Remove handler pair attaches a
 * caller's delegate to one button's Click event. The refresh-list handler is different: it is kept
 * in a private field and raised only when the form is closing. Two enable/disable methods switch
 * groups of controls at once. The IFormHost members forward show, close, state and Invoke calls to
 * the underlying Form.
 */
using System;
using System.Collections.Generic ;
using System.Windows.Forms ;

public sealed class ExportForm : Form, DocumentView, IFormHost
{
    /// <summary>
    /// Multicast delegate raised once from FormClosing; changed only through the lock-free
    /// add/remove loops below.
    /// </summary>
    private System.EventHandler refreshListHandler ;

    private System.ComponentModel.IContainer components = null;

    public ExportForm()
    {
        InitializeComponent();
        // Runs after InitializeComponent, because the controls must already exist before the form
        // is localized and configured.
        ControlHelper.LocalizeForm(this , null);
        ControlHelper.ConfigureDialogForm(this);
        BringToFront();
    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && ( components != null ))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        groupBoxSource = new System.Windows.Forms.GroupBox();
        comboBoxItems = new System.Windows.Forms.ComboBox();
        buttonConnect = new System.Windows.Forms.Button();
        groupBoxServer = new System.Windows.Forms.GroupBox();
        labelPort = new System.Windows.Forms.Label();
        textBoxPort = new System.Windows.Forms.TextBox();
        buttonDisconnect = new System.Windows.Forms.Button();
        textBoxUserName = new System.Windows.Forms.TextBox();
        buttonSync = new System.Windows.Forms.Button();
        buttonTest = new System.Windows.Forms.Button();
        labelStatus = new System.Windows.Forms.Label();
        progressBar = new System.Windows.Forms.ProgressBar();
        groupBoxSource.SuspendLayout();
        groupBoxServer.SuspendLayout();
        SuspendLayout();
        //
        // groupBoxSource
        //
        groupBoxSource.Controls.Add(comboBoxItems);
        groupBoxSource.Controls.Add(buttonConnect);
        groupBoxSource.Location = new System.Drawing.Point(12, 5);
        groupBoxSource.Name = StringTable.GetString(-1394777559);
        groupBoxSource.Size = new System.Drawing.Size(522, 60);
        groupBoxSource.TabIndex = 0;
        groupBoxSource.TabStop = false;
        groupBoxSource.Text = StringTable.GetString(-1394835998);
        //
        // comboBoxItems
        //
        comboBoxItems.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        comboBoxItems.FormattingEnabled = true;
        comboBoxItems.Location = new System.Drawing.Point(14, 21);
        comboBoxItems.Name = StringTable.GetString(-1394698813);
        comboBoxItems.Size = new System.Drawing.Size(354, 21);
        comboBoxItems.TabIndex = 6;
        //
        // buttonConnect
        //
        buttonConnect.Location = new System.Drawing.Point(374, 21);
        buttonConnect.Name = StringTable.GetString(-1394698820);
        buttonConnect.Size = new System.Drawing.Size(142, 23);
        buttonConnect.TabIndex = 5;
        buttonConnect.Text = StringTable.GetString(-1394835718);
        buttonConnect.UseVisualStyleBackColor = true;
        //
        // groupBoxServer
        //
        groupBoxServer.Controls.Add(labelPort);
        groupBoxServer.Controls.Add(textBoxPort);
        groupBoxServer.Controls.Add(buttonDisconnect);
        groupBoxServer.Controls.Add(textBoxUserName);
        groupBoxServer.Location = new System.Drawing.Point(12, 71);
        groupBoxServer.Name = StringTable.GetString(-1394690780);
        groupBoxServer.Size = new System.Drawing.Size(522, 130);
        groupBoxServer.TabIndex = 1;
        groupBoxServer.TabStop = false;
        groupBoxServer.Text = StringTable.GetString(-1394865991);
        //
        // labelPort
        //
        labelPort.AutoSize = true;
        labelPort.Location = new System.Drawing.Point(11, 66);
        labelPort.Name = StringTable.GetString(-1394688638);
        labelPort.Size = new System.Drawing.Size(51, 13);
        labelPort.TabIndex = 7;
        labelPort.Text = StringTable.GetString(-1394855589);
        //
        // textBoxPort
        //
        textBoxPort.Location = new System.Drawing.Point(81, 63);
        textBoxPort.Name = StringTable.GetString(-1394688750);
        textBoxPort.Size = new System.Drawing.Size(287, 20);
        textBoxPort.TabIndex = 5;
        //
        // buttonDisconnect
        //
        buttonDisconnect.Location = new System.Drawing.Point(374, 29);
        buttonDisconnect.Name = StringTable.GetString(-1394688664);
        buttonDisconnect.Size = new System.Drawing.Size(142, 23);
        buttonDisconnect.TabIndex = 4;
        buttonDisconnect.Text = StringTable.GetString(-1394835804);
        buttonDisconnect.UseVisualStyleBackColor = true;
        //
        // textBoxUserName
        //
        textBoxUserName.Location = new System.Drawing.Point(14, 30);
        textBoxUserName.Name = StringTable.GetString(-1394688691);
        textBoxUserName.Size = new System.Drawing.Size(354, 20);
        textBoxUserName.TabIndex = 3;
        //
        // buttonSync
        //
        buttonSync.Enabled = false;
        buttonSync.Location = new System.Drawing.Point(12, 236);
        buttonSync.Name = StringTable.GetString(-1394776749);
        buttonSync.Size = new System.Drawing.Size(81, 23);
        buttonSync.TabIndex = 3;
        buttonSync.Text = StringTable.GetString(-1394811690);
        buttonSync.UseVisualStyleBackColor = true;
        //
        // buttonTest
        //
        buttonTest.Location = new System.Drawing.Point(382, 236);
        buttonTest.Name = StringTable.GetString(-1394691504);
        buttonTest.Size = new System.Drawing.Size(152, 23);
        buttonTest.TabIndex = 2;
        buttonTest.Text = StringTable.GetString(-1394843812);
        buttonTest.UseVisualStyleBackColor = true;
        //
        // labelStatus
        //
        labelStatus.AutoSize = true;
        labelStatus.Location = new System.Drawing.Point(99, 241);
        labelStatus.Name = StringTable.GetString(-1394777100);
        labelStatus.Size = new System.Drawing.Size(35, 13);
        labelStatus.TabIndex = 6;
        labelStatus.Text = StringTable.GetString(-1394775463);
        //
        // progressBar
        //
        progressBar.Location = new System.Drawing.Point(12, 207);
        progressBar.Name = StringTable.GetString(-1394777868);
        progressBar.Size = new System.Drawing.Size(522, 23);
        progressBar.TabIndex = 7;
        //
        // ExportForm
        //
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        ClientSize = new System.Drawing.Size(546, 271);
        Controls.Add(progressBar);
        Controls.Add(labelStatus);
        Controls.Add(buttonSync);
        Controls.Add(buttonTest);
        Controls.Add(groupBoxServer);
        Controls.Add(groupBoxSource);
        Name = StringTable.GetString(-1394698837);
        Text = StringTable.GetString(-1394847339);
        FormClosing += new System.Windows.Forms.FormClosingEventHandler(ExportForm_FormClosing);
        groupBoxSource.ResumeLayout(false);
        groupBoxServer.ResumeLayout(false);
        groupBoxServer.PerformLayout();
        ResumeLayout(false);
        PerformLayout();

    }

    /// <inheritdoc />
    void IFormHost.ShowDialog()
    {
        ShowDialog();
    }

    private void ExportForm_FormClosing(object obj , System.Windows.Forms.FormClosingEventArgs args)
    {
        // Copies the field first so a concurrent RemoveRefreshListHandler cannot set it to null
        // between the check and the call.
        var t = refreshListHandler ;

        if ( t == null )
            return ;

        t(this , System.EventArgs.Empty);
    }

    /// <inheritdoc />
    public string GetUserName()
    {
        return textBoxUserName.Text ;
    }

    /// <inheritdoc />
    public void SetUserName(string value)
    {
        textBoxUserName.Text = value ;
    }

    /// <inheritdoc />
    public void SetTimeout(int value)
    {
        // ProgressBar.Value throws ArgumentOutOfRangeException if value is outside
        // Minimum..Maximum, which is 0..100 here because the designer sets neither.
        progressBar.Value = value ;
    }

    /// <inheritdoc />
    public void SetApiKey(string value)
    {
        // Writes the status label beside the sync button, not a stored setting.
        labelStatus.Text = value ;
    }

    /// <inheritdoc />
    public string GetPort()
    {
        return textBoxPort.Text ;
    }

    /// <inheritdoc />
    public void SetPort(string value)
    {
        textBoxPort.Text = value ;
    }

    /// <inheritdoc />
    public string GetServerName()
    {
        // Returns null rather than the empty string when the list has no entries.
        if ( comboBoxItems.Items.Count == 0 )
            return null ;

        return comboBoxItems.Text ;
    }

    /// <inheritdoc />
    public void SetItems(System.Collections.Generic.List<DocumentItem> value)
    {
        // The list holds each item's ToString text, not the DocumentItem itself.
        comboBoxItems.Items.Clear();

        foreach (var v in value)
            comboBoxItems.Items.Add(v.ToString());

        // The combo box is a DropDownList, so without this it would show no selection. With items
        // present, GetServerName then returns the first one's text.
        if (value.Count > 0)
            comboBoxItems.SelectedIndex = 0 ;
    }

    /// <inheritdoc />
    public void AddSyncHandler(System.EventHandler value)
    {
        buttonSync.Click += value ;
    }

    /// <inheritdoc />
    public void RemoveSyncHandler(System.EventHandler value)
    {
        buttonSync.Click -= value ;
    }

    /// <inheritdoc />
    public void AddDisconnectHandler(System.EventHandler value)
    {
        buttonDisconnect.Click += value ;
    }

    /// <inheritdoc />
    public void RemoveDisconnectHandler(System.EventHandler value)
    {
        buttonDisconnect.Click -= value ;
    }

    /// <inheritdoc />
    public void AddTestHandler(System.EventHandler value)
    {
        buttonTest.Click += value ;
    }

    /// <inheritdoc />
    public void RemoveTestHandler(System.EventHandler value)
    {
        buttonTest.Click -= value ;
    }

    /// <inheritdoc />
    public void AddRefreshListHandler(System.EventHandler value)
    {
        // Compare-and-swap loop: it combines with the snapshot it read, and retries if another
        // thread replaced the field before the exchange.
        var current = this.refreshListHandler ;

        System.EventHandler original;

        do
        {
            original = current ;

            var combined = (System.EventHandler)System.Delegate.Combine(original , value);

            current = System.Threading.Interlocked.CompareExchange(ref this.refreshListHandler , combined , original);
        }
        while ( (object)current != (object)original );
    }

    /// <inheritdoc />
    public void RemoveRefreshListHandler(System.EventHandler value)
    {
        var current = this.refreshListHandler ;

        System.EventHandler original ;

        do
        {
            original = current ;

            // Delegate.Remove returns null once the last handler is gone, so FormClosing then
            // skips the raise.
            var combined = (System.EventHandler)System.Delegate.Remove(original , value);

            current = System.Threading.Interlocked.CompareExchange(ref this.refreshListHandler , combined , original);
        }
        while ( (object)current != (object)original );
    }

    /// <inheritdoc />
    public void AddConnectHandler(System.EventHandler value)
    {
        buttonConnect.Click += value ;
    }

    /// <inheritdoc />
    public void RemoveConnectHandler(System.EventHandler value)
    {
        buttonConnect.Click -= value ;
    }

    /// <inheritdoc />
    public void SetIsAutoConnect(bool value)
    {
        // Sync is always set opposite to the other six controls; for example, true enables all six
        // and disables sync.
        buttonTest.Enabled = value ;

        buttonSync.Enabled = !value ;
        buttonDisconnect.Enabled = value ;
        textBoxUserName.Enabled = value ;
        comboBoxItems.Enabled = value ;
        buttonConnect.Enabled = value ;
        textBoxPort.Enabled = value ;
    }

    /// <inheritdoc />
    public void SetIsSecure(bool value)
    {
        // Leaves the combo box and connect button unchanged; only these five controls follow
        // value.
        buttonTest.Enabled = value ;

        buttonSync.Enabled = value ;
        buttonDisconnect.Enabled = value ;
        textBoxUserName.Enabled = value ;
        textBoxPort.Enabled = value ;
    }

    private System.Windows.Forms.GroupBox groupBoxSource;
    private System.Windows.Forms.GroupBox groupBoxServer;
    private System.Windows.Forms.TextBox textBoxUserName;
    private System.Windows.Forms.Button buttonSync;
    private System.Windows.Forms.Button buttonTest;
    private System.Windows.Forms.Label labelStatus;
    private System.Windows.Forms.ProgressBar progressBar;
    private System.Windows.Forms.Button buttonDisconnect;
    private System.Windows.Forms.Label labelPort;
    private System.Windows.Forms.TextBox textBoxPort;
    private System.Windows.Forms.Button buttonConnect;
    private System.Windows.Forms.ComboBox comboBoxItems;

    bool IFormHost.IsHandleCreated() => IsHandleCreated;

    bool IFormHost.IsDisposed() => IsDisposed;

    void IFormHost.Show()
    {
        Show();
    }

    void IFormHost.Close()
    {
        Close();
    }

    /// <summary>
    /// Control.Invoke runs the delegate on the thread that owns the form's handle and blocks until
    /// it returns.
    /// </summary>
    object IFormHost.Invoke(Delegate method) => Invoke(method);
}
