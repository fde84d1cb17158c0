/*
 * Creates the dialog's controls, then passes the form and its tooltip to two ControlHelper setup
 * calls.
 */
using MiteZa.fui.Configuration.Dialogs.EditExposure;

public sealed partial class ExposureEditDialog : FormBase, IEditExposureView, IInteractive, IFormHost
{
	public ExposureEditDialog() : base(true, true, false)
	{
		// This must run first because toolTip stays null until it is created here, and the next
		// line uses it.
		InitializeComponent();
		ControlHelper.LocalizeForm(this, toolTip);
		ControlHelper.ConfigureDialogForm(this);
	}
}
