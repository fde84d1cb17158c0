using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using MiteZa.fservices.KeyService;
using Xunit;

public class StartTests
{
	// The start hands KeyFactory to AppHost; the toolbar editor's shortcut box turns a key pressed
	// in it into the shortcut it passes on, a modifier pressed alone into none.
	[Fact]
	public void KeyFactoryTurnsWindowsKeysIntoShortcutKeys()
	{
		IKeyFactory keys = AppHost.GetSchedule();
		AppHost.SetSchedule(new KeyFactory());
		var panel = new ToolbarSettingsPanel();
		var shortcuts = new List<object>();
		panel.SubscribeShortcutChanged((sender, e) => shortcuts.Add(sender));
		MethodInfo keyUp = typeof(ToolbarSettingsPanel).GetMethod("textBox1_KeyDown", BindingFlags.Instance | BindingFlags.NonPublic);
		try
		{
			keyUp.Invoke(panel, new object[] { null, new KeyEventArgs(Keys.S | Keys.Control | Keys.Shift) });
			keyUp.Invoke(panel, new object[] { null, new KeyEventArgs(Keys.ShiftKey | Keys.Shift) });
		}
		finally
		{
			AppHost.SetSchedule(keys);
		}
		Assert.Equal(new object[] { FKey.S | FKey.Control | FKey.Shift }, shortcuts);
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
