using System.Windows.Forms;
using MiteZa.fservices.KeyService;
using Xunit;

public class StartTests
{
	[Fact]
	public void KeyFactoryTurnsWindowsKeysIntoShortcutKeys()
	{
		IKeyFactory keys = new KeyFactory();
		Assert.Equal(FKey.S | FKey.Control | FKey.Shift, keys.CreateKey((int)Keys.S, true, false, true, false));
		Assert.Equal(FKey.Enter | FKey.Alt, keys.CreateKey((int)Keys.Return, false, true, false, false));
		Assert.Equal(FKey.Meta, keys.CreateKey((int)Keys.F24, false, false, false, true));
		Assert.Equal("Ctrl+Shift+S", keys.SerializeKey(FKey.S | FKey.Control | FKey.Shift));
	}
}

public class SceneViewTests
{
	[Fact]
	public void PointerEventsReachTheViewsHandlersAsCells()
	{
		var view = new SceneView(null);
		var cells = new System.Collections.Generic.List<CellEventArgs>();
		view.AddSelectionChangedHandler((s, e) => cells.Add(e));
		view.AddItemMovedHandler((s, e) => cells.Add(e));
		Raise(view, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 10, 20, 0));
		Raise(view, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 30, 40, -240));
		Raise(view, "OnMouseDown", new MouseEventArgs(MouseButtons.Middle, 1, 5, 6, 0));
		Assert.Equal(3, cells.Count);
		Assert.Equal(MouseButton.Middle, cells[2].GetOwner());
		Assert.Equal(new[] { 10, 20, 0 }, new[] { cells[0].GetRow(), cells[0].GetColumn(), cells[0].GetLayer() });
		Assert.Equal(MouseButton.Right, cells[0].GetOwner());
		// The wheel's delta as the widgets take it (the layer slider counts 120 a notch).
		Assert.Equal(new[] { 30, 40, -240 }, new[] { cells[1].GetRow(), cells[1].GetColumn(), cells[1].GetLayer() });
		Assert.Equal(MouseButton.Left, cells[1].GetOwner());
		Assert.Equal(5, view.GetUndoStack().X);
	}

	private static void Raise(Control control, string method, MouseEventArgs args)
	{
		typeof(Control).GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(control, new object[] { args });
	}
}

public class MainFormTests
{
	private sealed class PanelView : UserControl, IRefreshable
	{
		public void SetTooltip(string text) { }
		public string GetTooltip() => "";
		public void Reset() { }
		bool IUiDispatcher.IsDisposed() => IsDisposed;
		bool IUiDispatcher.IsHandleCreated() => IsHandleCreated;
		public void SetAllowUpdate(bool allow) { }
	}

	private sealed class Command : CommandBase
	{
		public Command() : base("Command")
		{
		}
	}

	// The window's constructor reaches Workspace, so each test gives a bare window the parts it uses.
	private static MainForm Window(string field, object part)
	{
		var form = (MainForm)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(MainForm));
		typeof(MainForm).GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(form, part);
		return form;
	}

	// The start puts each side panel's view in its panel (KeyboardController.CreatePanels), which
	// shows the panel.
	[Fact]
	public void APanelShowsTheViewPutInIt()
	{
		var form = Window("panels", new System.Collections.Generic.Dictionary<WindowPanel, Panel> { [WindowPanel.PartList] = new Panel { Visible = false } });
		form.SetObjectView(WindowPanel.PartList, new PanelView());
		Assert.True(form.IsPanelVisible(WindowPanel.PartList));
	}

	// A button follows its command's later states: enabled, checked, visible.
	[Fact]
	public void AButtonFollowsItsCommand()
	{
		var bar = new ToolStrip();
		var command = new Command();
		Window("modelBar", bar).ExecuteCommand(command);
		command.SetEnabled(false);
		command.SetChecked(true);
		command.SetVisible(false);
		var button = (ToolStripButton)bar.Items[0];
		Assert.False(button.Enabled);
		Assert.True(button.Checked);
		Assert.False(button.Available);
	}
}
