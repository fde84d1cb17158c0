/*
 * A Windows Forms dialog that presents one material's settings to a controller through getter and
 * setter pairs, each reading or writing a single control. Change notifications are not raised by
 * the form itself: each Add/Remove pair hooks the caller's handler onto a button click, picture
 * click or value change of one control. The IFormHost members forward window display, closing and
 * cross-thread invocation to the Form base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SkiaSharp;

public sealed partial class MaterialSettingsForm : Form, IMaterialPanel, IFormHost
{

    public MaterialSettingsForm()
    {
        // Must run first, because every control field is null until it has been created here.
        InitializeComponent();
        ControlHelper.Prepare(this);
        ControlHelper.Init(this, null);
    }


    #region IMaterialPanel

    /// <summary>
    /// The decimal value is truncated to int; the control's range is 2 to 50000.
    /// </summary>
    public int GetSortIndex() { return (int)nud_sort_index.Value; }
    public void SetSortIndex(int value) { ControlHelper.SetValue(nud_sort_index, value); }

    public int GetDensity() { return (int)nud_density.Value; }
    public void SetDensity(int value) { ControlHelper.SetValue(nud_density, value); }

    public int GetColorIndex() { return (int)nud_color_index.Value; }
    public void SetColorIndex(int value) { ControlHelper.SetValue(nud_color_index, value); }

    public SKBitmap GetThumbnail() { return ControlHelper.VToSK(pb_thumbnail.Image, false); }
    public void SetThumbnail(SKBitmap value) { pb_thumbnail.Image = ControlHelper.VToBitmap(value); }

    public SKBitmap GetIcon() { return ControlHelper.VToSK(pb_icon.Image, false); }
    public void SetIcon(SKBitmap value) { pb_icon.Image = ControlHelper.VToBitmap(value); }

    /// <summary>
    /// The radio buttons are checked in a fixed order, and LEDArrayHalfPadded is returned whenever
    /// none of the first three is checked, including when no button is checked at all.
    /// </summary>
    public MiteZa.fui.uvmask.LightEngineLayout GetLightEngineLayout()
    {
        if (rd_layout_beamer.Checked) return MiteZa.fui.uvmask.LightEngineLayout.Beamer;
        if (rd_layout_single.Checked) return MiteZa.fui.uvmask.LightEngineLayout.LEDSingle;
        if (rd_layout_array.Checked) return MiteZa.fui.uvmask.LightEngineLayout.LEDArray;
        return MiteZa.fui.uvmask.LightEngineLayout.LEDArrayHalfPadded;
    }

    /// <summary>
    /// Each button gets its own comparison result, so a value matching none of the four leaves
    /// every button unchecked, and GetLightEngineLayout then reports LEDArrayHalfPadded.
    /// </summary>
    public void SetLightEngineLayout(MiteZa.fui.uvmask.LightEngineLayout value)
    {
        rd_layout_beamer.Checked = value == MiteZa.fui.uvmask.LightEngineLayout.Beamer;
        rd_layout_single.Checked = value == MiteZa.fui.uvmask.LightEngineLayout.LEDSingle;
        rd_layout_array.Checked = value == MiteZa.fui.uvmask.LightEngineLayout.LEDArray;
        rd_layout_array_padded.Checked = value == MiteZa.fui.uvmask.LightEngineLayout.LEDArrayHalfPadded;
    }

    public Guid GetMaterialId()
    {
        // Returns Guid.Empty for the manual-entry item that SetMaterials appends. With no
        // selection, GetId is called on null and throws NullReferenceException.
        return ((GarleRio.MaterialItem)cb_material.SelectedItem).GetId();
    }

    public void SetPreviewImage(SKBitmap value)
    {
        pb_material.Image = ControlHelper.VToBitmap(value);
    }

    /// <summary>
    /// Rebuilds the list: materials sorted by producer, then the manual-entry item, which is always
    /// last. For producers "B" then "A" the list reads "A - …", "B - …", "Manually edit values".
    /// </summary>
    public void SetMaterials(List<MiteZa.fsettings.v2.MaterialDto> materials)
    {
        cb_material.Items.Clear();

        // OrderBy is a stable sort, so materials with the same producer keep their input order.
        foreach (MiteZa.fsettings.v2.MaterialDto mat in materials.OrderBy(x => x.Producer))
        {
            cb_material.Items.Add(new GarleRio.MaterialItem(mat.Producer + " - " + mat.Name, mat.MaterialId));
        }

        cb_material.Items.Add(new GarleRio.MaterialItem("Manually edit values", Guid.Empty));

        // Index 0 always exists because the manual item is always added. This also raises
        // SelectedIndexChanged, so handlers registered through AddNameChanged run here.
        cb_material.SelectedIndex = 0;
    }

    /// <summary>
    /// "Selected" is the enabled state of the material combo box, not whether an item is chosen.
    /// </summary>
    public bool IsSelected() { return cb_material.Enabled; }
    public void SetSelected(bool value) { cb_material.Enabled = value; }

    public bool IsActive() { return cb_active.Checked; }
    public void SetActive(bool value) { cb_active.Checked = value; }

    public int GetLayerIndex() { return (int)nud_layer_index.Value; }
    public void SetLayerIndex(int value) { ControlHelper.SetValue(nud_layer_index, value); }

    public int GetMaxLayers() { return (int)nud_max_layers.Value; }
    public void SetMaxLayers(int value) { ControlHelper.SetValue(nud_max_layers, value); }

    public void SetDisplayName(string value) { this.Text = value; }

    public string GetDescription() { return lbl_filename_or_name.Text; }
    public void SetDescription(string value) { lbl_filename_or_name.Text = value; }

    public string GetMaterialName() { return txt_material_name.Text; }
    public void SetMaterialTitle(string value) { txt_material_name.Text = value; }

    public bool IsEditable() { return txt_material_name.Enabled; }
    public void SetEditable(bool value) { txt_material_name.Enabled = value; }

    public bool IsCompressed() { return cb_compressed.Checked; }
    public void SetCompressed(bool value) { cb_compressed.Checked = value; }

    /// <summary>
    /// Each Remove call must pass the same delegate instance that was added, or the handler stays
    /// attached.
    /// </summary>
    public void AddPlacementChanged(EventHandler action) { btn_placement.Click += action; }
    public void RemovePlacementChanged(EventHandler action) { btn_placement.Click -= action; }

    public bool IsPrintable() { return btn_placement.Enabled; }
    public void SetPrintable(bool value) { btn_placement.Enabled = value; }

    public void AddMaterialsChanged(EventHandler action) { btn_materials.Click += action; }
    public void RemoveMaterialsChanged(EventHandler action) { btn_materials.Click -= action; }

    public void AddLayersChanged(EventHandler action) { btn_layers.Click += action; }
    public void RemoveLayersChanged(EventHandler action) { btn_layers.Click -= action; }

    public void AddSupportChanged(EventHandler action) { btn_support.Click += action; }
    public void RemoveSupportChanged(EventHandler action) { btn_support.Click -= action; }

    /// <summary>
    /// Fires on every change of the sort index value, including changes made through SetSortIndex.
    /// </summary>
    public void AddPreviewChanged(EventHandler action) { nud_sort_index.ValueChanged += action; }
    public void RemovePreviewChanged(EventHandler action) { nud_sort_index.ValueChanged -= action; }

    public void AddNameChanged(EventHandler action) { cb_material.SelectedIndexChanged += action; }
    public void RemoveNameChanged(EventHandler action) { cb_material.SelectedIndexChanged -= action; }

    /// <summary>
    /// btn_accept also carries DialogResult.OK, so clicking it sets the form's result to OK, which
    /// closes a dialog opened with ShowDialog.
    /// </summary>
    public void AddDetailsChanged(EventHandler action) { btn_accept.Click += action; }
    public void RemoveDetailsChanged(EventHandler action) { btn_accept.Click -= action; }

    public void AddIconChanged(EventHandler action) { pb_icon.Click += action; }
    public void RemoveIconChanged(EventHandler action) { pb_icon.Click -= action; }

    public void AddThumbnailChanged(EventHandler action) { pb_thumbnail.Click += action; }
    public void RemoveThumbnailChanged(EventHandler action) { pb_thumbnail.Click -= action; }

    #endregion

    private void lbl_filename_or_name_Click(object sender, EventArgs e)
    {
    }

    #region IFormHost

    /// <summary>
    /// Explicit implementations keep these members off the form's public surface. The dialog result
    /// is discarded here.
    /// </summary>
    void IFormHost.ShowDialog() { base.ShowDialog(); }

    void IFormHost.Show() { base.Show(); }

    void IFormHost.Close() { base.Close(); }

    /// <summary>
    /// Control.Invoke runs the delegate on the UI thread and needs a window handle, which
    /// IsHandleCreated lets callers check first.
    /// </summary>
    object IFormHost.Invoke(Delegate method) { return base.Invoke(method); }

    bool IFormHost.IsHandleCreated() { return base.IsHandleCreated; }

    bool IFormHost.IsDisposed() { return base.IsDisposed; }

    #endregion
}
