/// <summary>
/// Hosts a panel of numeric, check, radio and track-bar inputs and can save their values to a
/// single text string or load them back from one. GetInputControls walks the child tree up to three
/// levels deep and keeps every such input it finds. GetTooltip writes each input's name and value
/// to the string, and SetTooltip parses a string into name/value pairs and applies each value to
/// the input with that name. Reset applies the settings' decimal-place override to the numeric
/// inputs. The explicit IUiDispatcher members forward to the control's own Invoke, IsDisposed and
/// IsHandleCreated, and SetAllowUpdate sets Enabled.
/// </summary>
public class BaseForm : System.Windows.Forms.UserControl, IRefreshable, IUiDispatcher
{
    private System.ComponentModel.IContainer components;

    public BaseForm()
    {
        InitializeComponent();
    }

    /// <summary>
    /// The base form returns null, so ClickDefaultButton does nothing unless a derived form
    /// overrides this property.
    /// </summary>
    public virtual System.Windows.Forms.Button ActionButton => null;

    public void ClickDefaultButton()
    {
        ActionButton?.PerformClick();
    }

    /// <summary>
    /// The walk is depth-first and follows the Controls order. Once a control counts as an input,
    /// its own children are not searched. Nothing below the third level is visited, so an input
    /// nested in four containers is neither saved nor restored.
    /// </summary>
    private System.Collections.Generic.List<System.Windows.Forms.Control> GetInputControls()
    {
        System.Collections.Generic.List<System.Windows.Forms.Control> list = new System.Collections.Generic.List<System.Windows.Forms.Control>();
        foreach (System.Windows.Forms.Control control in base.Controls)
        {
            if (IsInputControl(control))
            {
                list.Add(control);
                continue;
            }

            foreach (System.Windows.Forms.Control control3 in control.Controls)
            {
                if (IsInputControl(control3))
                {
                    list.Add(control3);
                    continue;
                }

                foreach (System.Windows.Forms.Control control4 in control3.Controls)
                {
                    if (IsInputControl(control4))
                    {
                        list.Add(control4);
                    }
                }
            }
        }

        return list;
    }

    private bool IsInputControl(System.Windows.Forms.Control control)
    {
        if (control is System.Windows.Forms.TrackBar)
        {
            return true;
        }

        if (control is System.Windows.Forms.NumericUpDown)
        {
            return true;
        }

        if (control is System.Windows.Forms.CheckBox)
        {
            return true;
        }

        if (control is System.Windows.Forms.RadioButton)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Only NumericUpDown inputs are touched, and only while the override setting is on. Inputs
    /// with zero decimal places stay integer-only. For example, a spinner at 2 decimals with a
    /// setting of 3 becomes 3, and one at 0 stays 0.
    /// </summary>
    public void Reset()
    {
        foreach (System.Windows.Forms.Control control in GetInputControls())
        {
            if (!(control is System.Windows.Forms.NumericUpDown))
            {
                continue;
            }

            if (Workspace.GetSettings().NumericInputDecimalsOverride)
            {
                System.Windows.Forms.NumericUpDown numericUpDown = (System.Windows.Forms.NumericUpDown)control;
                if (numericUpDown.DecimalPlaces <= 0)
                {
                    continue;
                }

                numericUpDown.DecimalPlaces = Workspace.GetSettings().NumericInputDecimals;
            }
        }
    }

    public void SetTooltip(string values)
    {
        if (string.IsNullOrEmpty(values))
        {
            return;
        }

        // Entries are split on the looked-up separator, and empty pieces are dropped. Each entry
        // is then split on ';' into a name and a value, and any further fields are ignored. This
        // parsing runs outside the try, so a repeated name or an entry without ';' throws to the
        // caller.
        string[] array = values.Split(new string[] { StringTable.GetString(-1394830546) }, System.StringSplitOptions.RemoveEmptyEntries);
        System.Collections.Generic.Dictionary<string, string> dictionary = new System.Collections.Generic.Dictionary<string, string>();
        string[] array2 = array;
        foreach (string text in array2)
        {
            string[] array3 = text.Split(';');
            dictionary.Add(array3[0], array3[1]);
        }

        try
        {
            // Names that match no input are skipped. A value that fails to parse ends the loop
            // inside the try, so the inputs set before it keep their new values and the rest stay
            // unchanged.
            foreach (System.Windows.Forms.Control item in GetInputControls())
            {
                if (!dictionary.ContainsKey(item.Name))
                {
                    continue;
                }

                if (item is System.Windows.Forms.NumericUpDown)
                {
                    ControlHelper.SetNumericValue((System.Windows.Forms.NumericUpDown)item, decimal.Parse(dictionary[item.Name]));
                }
                else if (item is System.Windows.Forms.CheckBox)
                {
                    ((System.Windows.Forms.CheckBox)item).Checked = bool.Parse(dictionary[item.Name]);
                }
                else if (item is System.Windows.Forms.RadioButton)
                {
                    ((System.Windows.Forms.RadioButton)item).Checked = bool.Parse(dictionary[item.Name]);
                }
                else if (item is System.Windows.Forms.TrackBar)
                {
                    ((System.Windows.Forms.TrackBar)item).Value = int.Parse(dictionary[item.Name]);
                }
            }
        }
        catch (System.Exception ex)
        {
            DrawHub.WriteDebug(StringTable.GetString(-1394784199) + ex.Message);
        }
    }

    public string GetTooltip()
    {
        string text = string.Empty;
        try
        {
            // Each input adds the separator, its Name, a second looked-up separator and its value.
            // The string therefore begins with a separator. An input with a repeated Name is
            // written once for each occurrence.
            foreach (System.Windows.Forms.Control control in GetInputControls())
            {
                if (control is System.Windows.Forms.NumericUpDown)
                {
                    System.Windows.Forms.NumericUpDown numericUpDown = (System.Windows.Forms.NumericUpDown)control;
                    text = text + StringTable.GetString(-1394830546) + control.Name + StringTable.GetString(-1394821076) + numericUpDown.Value;
                    continue;
                }

                if (control is System.Windows.Forms.CheckBox)
                {
                    System.Windows.Forms.CheckBox checkBox = (System.Windows.Forms.CheckBox)control;
                    text = text + StringTable.GetString(-1394830546) + control.Name + StringTable.GetString(-1394821076) + checkBox.Checked;
                    continue;
                }

                if (control is System.Windows.Forms.RadioButton)
                {
                    System.Windows.Forms.RadioButton radioButton = (System.Windows.Forms.RadioButton)control;
                    text = text + StringTable.GetString(-1394830546) + control.Name + StringTable.GetString(-1394821076) + radioButton.Checked;
                    continue;
                }

                if (control is System.Windows.Forms.TrackBar)
                {
                    System.Windows.Forms.TrackBar trackBar = (System.Windows.Forms.TrackBar)control;
                    text = text + StringTable.GetString(-1394830546) + control.Name + StringTable.GetString(-1394821076) + trackBar.Value;
                }
            }
        }
        catch (System.Exception ex)
        {
            DrawHub.WriteDebug(StringTable.GetString(-1394784231) + ex.Message);
        }

        return text;
    }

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
        components = new System.ComponentModel.Container();
        base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    }

    object IUiDispatcher.Invoke(System.Delegate method)
    {
        return base.Invoke(method);
    }

    bool IUiDispatcher.IsDisposed()
    {
        return base.IsDisposed;
    }

    bool IUiDispatcher.IsHandleCreated()
    {
        return base.IsHandleCreated;
    }

    void IUiDispatcher.SetAllowUpdate(bool allow)
    {
        // Disabling the whole form is how a caller blocks user edits during background work.
        base.Enabled = allow;
    }
}
