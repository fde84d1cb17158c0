/*
 * Base dialog form that turns Enter into an OK close and Escape into a Cancel close, with optional
 * Ctrl+Z/Ctrl+Y routed to Workspace.Scene undo and redo. Every close runs through OnFormClosing,
 * which InitializeComponent hooks up. An OK close first asks ConfirmGuard and any other close asks
 * the cancel guard. A guard that returns false keeps the form open; otherwise the matching accept
 * or cancel handlers fire. Handlers are added and removed with lock-free swaps of the delegate
 * lists, and the IFormHost members forward to the ordinary Form calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using MiteZa;

public class FormBase : Form, IInteractive, IFormHost
{
	/// <summary>
	/// Accept handlers, raised from OnFormClosing only after an OK close has passed ConfirmGuard.
	/// </summary>
	private EventHandler confirmed;

	private EventHandler cancelled;

	/// <summary>
	/// Gates the Ctrl+Z/Ctrl+Y shortcuts in ProcessCmdKey; it stays false unless the three-argument
	/// constructor gets showForEdit as true.
	/// </summary>
	protected bool ShortcutsEnabled;

	private Func<bool> beforeClosingCheck;

	/// <summary>
	/// Cancel guard set through SetCanCancel and consulted for every close whose DialogResult is
	/// not OK.
	/// </summary>
	private Func<bool> beforeDisableCheck;

	private IContainer components = null;

	/// <summary>
	/// Both flags start true, so the parameterless constructor gives Enter-to-confirm and
	/// Escape-to-cancel.
	/// </summary>
	protected bool EscapeCloses = true;

	protected bool EnterConfirms = true;

	public FormBase()
	{
		InitializeComponent();
	}

	public FormBase(bool acceptOnEnter, bool cancelOnEscape, bool showForEdit = false)
	{
		this.ShortcutsEnabled = showForEdit;
		this.EscapeCloses = cancelOnEscape;
		EnterConfirms = acceptOnEnter;
		InitializeComponent();
	}

	/// <summary>
	/// Reads the list, combines, then swaps only if the field still holds what was read; if another
	/// thread changed it in between, the loop retries with the newer list so no concurrent addition
	/// is lost.
	/// </summary>
	public void AddAcceptHandler(EventHandler a)
	{
		EventHandler load = confirmed;
		EventHandler value;
		do
		{
			value = load;
			EventHandler value2 = (EventHandler)Delegate.Combine(value, a);
			load = Interlocked.CompareExchange(ref confirmed, value2, value);
		}
		while ((object)load != value);
	}

	/// <summary>
	/// Same retry loop with Delegate.Remove; removing a handler that is not in the list leaves it
	/// unchanged.
	/// </summary>
	public void RemoveAcceptHandler(EventHandler a)
	{
		EventHandler load = confirmed;
		EventHandler value;
		do
		{
			value = load;
			EventHandler value2 = (EventHandler)Delegate.Remove(value, a);
			load = Interlocked.CompareExchange(ref confirmed, value2, value);
		}
		while ((object)load != value);
	}

	public void AddCancelHandler(EventHandler a)
	{
		EventHandler beforeClosing = cancelled;
		EventHandler value;
		do
		{
			value = beforeClosing;
			EventHandler value2 = (EventHandler)Delegate.Combine(value, a);
			beforeClosing = Interlocked.CompareExchange(ref cancelled, value2, value);
		}
		while ((object)beforeClosing != value);
	}

	public void RemoveCancelHandler(EventHandler a)
	{
		EventHandler beforeClosing = cancelled;
		EventHandler value;
		do
		{
			value = beforeClosing;
			EventHandler value2 = (EventHandler)Delegate.Remove(value, a);
			beforeClosing = Interlocked.CompareExchange(ref cancelled, value2, value);
		}
		while ((object)beforeClosing != value);
	}

	public Func<bool> ConfirmGuard
	{
		get
		{
			return beforeClosingCheck;
		}
		set
		{
			beforeClosingCheck = value;
		}
	}

	public Func<bool> GetCanCancel()
	{
		return beforeDisableCheck;
	}

	public void SetCanCancel(Func<bool> a)
	{
		beforeDisableCheck = a;
	}

	/// <summary>
	/// Can-execute is another name for ConfirmGuard, so both read and write the same guard.
	/// </summary>
	public Func<bool> GetCanExecute() => ConfirmGuard;

	public void SetCanExecute(Func<bool> a) => ConfirmGuard = a;

	protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
	{
		// After undo or redo the key still falls through to base.ProcessCmdKey, so it is not
		// consumed here.
		if (keyData == (Keys.Control | Keys.Z) && ShortcutsEnabled)
		{
			Workspace.Scene.Undo();
		}
		else if (keyData == (Keys.Control | Keys.Y) && ShortcutsEnabled)
		{
			Workspace.Scene.Redo();
		}
		else
		{
			if (keyData == Keys.Escape && EscapeCloses)
			{
				// DialogResult must be set before Close so OnFormClosing takes the cancel branch;
				// returning true keeps the key from reaching the focused control.
				base.DialogResult = DialogResult.Cancel;
				Close();
				return true;
			}
			if (keyData == Keys.Enter && EnterConfirms)
			{
				base.DialogResult = DialogResult.OK;
				Close();
				return true;
			}
		}
		return base.ProcessCmdKey(ref msg, keyData);
	}

	protected virtual void OnFormClosing(object sender, FormClosingEventArgs e)
	{
		if (base.DialogResult == DialogResult.OK)
		{
			// A null guard counts as allowing the close.
			if (ConfirmGuard != null && !ConfirmGuard())
			{
				e.Cancel = true;
				return;
			}
			confirmed?.Invoke(this, EventArgs.Empty);
		}
		else
		{
			// This branch covers every result other than OK, including None, so the cancel guard
			// can block those closes too.
			if (GetCanCancel() != null && !GetCanCancel()())
			{
				e.Cancel = true;
				return;
			}
			cancelled?.Invoke(this, EventArgs.Empty);
		}
	}

	void IFormHost.ShowDialog()
	{
		ShowDialog();
	}

	/// <summary>
	/// Collects TrackBar, NumericUpDown, CheckBox and RadioButton controls down to three levels
	/// below the form. Once a control matches, its own children are not searched, and controls
	/// nested deeper than three levels are not reached.
	/// </summary>
	public List<Control> GetEditableControls()
	{
		Control control = null;
		List<Control> num = new List<Control>();
		foreach (Control control2 in base.Controls)
		{
			if (IsThereSubDoubleClick(control2))
			{
				num.Add(control2);
				continue;
			}
			control = control2;
			foreach (Control control3 in control.Controls)
			{
				if (IsThereSubDoubleClick(control3))
				{
					num.Add(control3);
					continue;
				}
				foreach (Control control4 in control3.Controls)
				{
					if (IsThereSubDoubleClick(control4))
					{
						num.Add(control4);
					}
				}
			}
		}
		return num;
	}

	private bool IsThereSubDoubleClick(Control c)
	{
		if (c is TrackBar)
		{
			return true;
		}
		if (c is NumericUpDown)
		{
			return true;
		}
		if (c is CheckBox)
		{
			return true;
		}
		if (c is RadioButton)
		{
			return true;
		}
		return false;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Wiring FormClosing here gives both constructors the guard logic; the parameterized
	/// constructor sets its flags before this runs.
	/// </summary>
	private void InitializeComponent()
	{
		SuspendLayout();
		base.AutoScaleMode = AutoScaleMode.None;
		base.ClientSize = new Size(284, 261);
		base.Name = StringTable.GetString(-1394690766);
		base.StartPosition = FormStartPosition.CenterParent;
		Text = StringTable.GetString(-1394690766);
		base.FormClosing += new FormClosingEventHandler(OnFormClosing);
		ResumeLayout(false);
	}

	void IFormHost.Show()
	{
		base.Show();
	}

	void IFormHost.Close()
	{
		Close();
	}

	object IFormHost.Invoke(Delegate method)
	{
		return Invoke(method);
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
