/*
 * Presents user messages and prompts through Windows Forms: standard message boxes for plain
 * messages, confirmations and yes/no/cancel questions, and dedicated dialog classes for image
 * notes, choices, text input, links, info text and checkbox prompts. MessageKind picks the box
 * icon (Information unless Error, Question or Warning) and, through ResolveColor, a colour.
 * Delete, ShowInfo and ShowWarning add a localized caption and route through the three-argument
 * ShowMessage; Report formats an exception and passes it to Delete, and Toggle copies text to the
 * clipboard. Each dialog is shown modally and, for the custom classes, disposed before the method
 * returns.
 */
using System;
using SkiaSharp;
using Clipboard = System.Windows.Forms.Clipboard;
using DialogResult = System.Windows.Forms.DialogResult;
using MessageBox = System.Windows.Forms.MessageBox;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;

internal sealed class MessageDialogs : IMessageLogger
{
	public bool Validate(string contents, string title, MessageKind type)
	{
		MessageBoxIcon messageBoxIcon = MessageBoxIcon.Information;
		if (type == MessageKind.Error)
		{
			messageBoxIcon = MessageBoxIcon.Error;
		}
		if (type == MessageKind.Question)
		{
			messageBoxIcon = MessageBoxIcon.Question;
		}
		if (type == MessageKind.Warning)
		{
			messageBoxIcon = MessageBoxIcon.Warning;
		}
		// Only OK returns true; Cancel, or closing the box (which MessageBox reports as Cancel),
		// returns false.
		if (MessageBox.Show(contents, title, MessageBoxButtons.OKCancel, messageBoxIcon) == DialogResult.OK)
		{
			return true;
		}
		return false;
	}

	public bool Validate(string contents, string title)
	{
		return Validate(contents, title, MessageKind.Question);
	}

	public bool? ResolveFlag(string contents, string title)
	{
		DialogResult val = MessageBox.Show(contents, title, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
		// Yes maps to true, No to false, and Cancel or closing the box to null, giving a three-way
		// answer.
		if (val == DialogResult.No)
		{
			return false;
		}
		if (val == DialogResult.Yes)
		{
			return true;
		}
		return null;
	}

	public void ShowMessage(string contents)
	{
		ShowMessage(contents, string.Empty, MessageKind.Info);
	}

	public void ShowMessage(string contents, string title)
	{
		// The arguments are passed as (contents, title), so the contents become the body text
		// and the title string becomes the caption.
		ShowMessage(contents, title, MessageKind.Info);
	}

	public void ShowMessage(string contents, string title, MessageKind type)
	{
		MessageBoxIcon messageBoxIcon = MessageBoxIcon.Information;
		if (type == MessageKind.Error)
		{
			messageBoxIcon = MessageBoxIcon.Error;
		}
		if (type == MessageKind.Question)
		{
			messageBoxIcon = MessageBoxIcon.Question;
		}
		if (type == MessageKind.Warning)
		{
			messageBoxIcon = MessageBoxIcon.Warning;
		}
		MessageBox.Show(contents, title, MessageBoxButtons.OK, messageBoxIcon);
	}

	public bool MatchImage(string contents, string title, SKBitmap image)
	{
		using MessageDialog messageDialog = new MessageDialog(MessageKind.Info, contents, title, image);
		messageDialog.ShowDialog();
		// Returns the remember-choice checkbox state regardless of how the dialog was closed.
		return messageDialog.IsRememberChoiceChecked();
	}

	public ChoiceResult Lookup(string messageRows, string lblHeader)
	{
		using ChoiceDialog window = new ChoiceDialog(messageRows, lblHeader);
		window.ShowDialog();
		return window.GetResult();
	}

	public string Combine(string contents, string title)
	{
		using TextInputDialog textInputDialog = new TextInputDialog(contents, title);
		// Text is returned only on OK; any other close returns null, so callers can tell a cancel
		// from empty input.
		if (textInputDialog.ShowDialog() == DialogResult.OK)
		{
			return textInputDialog.GetText();
		}
		return null;
	}

	public void Transfer(string contents, string title = "", string link1 = "", string link2 = "")
	{
		using MessageDialog3 messageDialog3 = new MessageDialog3(contents, title, link1, link2);
		messageDialog3.ShowDialog();
	}

	public void Emit(string contents, string title)
	{
		using InfoDialog infoDialog = new InfoDialog(contents, title);
		infoDialog.ShowDialog();
	}

	public void Emit(string contents)
	{
		using InfoDialog infoDialog = new InfoDialog(contents, FileTypeMapper.Localize(StringTable.lkx(-1394804187)));
		infoDialog.ShowDialog();
	}

	public Tuple<string, bool> SplitPair(string message, string title, bool showAllowPrintAll = false, bool genericFeature = false, string helpVideo = null)
	{
		using CheckboxDialog checkboxDialog = new CheckboxDialog(message, title, showAllowPrintAll, genericFeature, helpVideo);
		// A non-OK close yields (null, false), so a null text signals cancellation.
		if (checkboxDialog.ShowDialog() == DialogResult.OK)
		{
			return new Tuple<string, bool>(checkboxDialog.GetText(), checkboxDialog.IsChecked());
		}
		return new Tuple<string, bool>(null, false);
	}

	public void Delete(string contents)
	{
		// Null or empty contents show nothing; otherwise an error box appears with a localized
		// caption.
		if (!string.IsNullOrEmpty(contents))
		{
			ShowMessage(contents, FileTypeMapper.Localize(StringTable.lkx(-1394816534)), MessageKind.Error);
		}
	}

	public void ShowInfo(string contents)
	{
		if (!string.IsNullOrEmpty(contents))
		{
			ShowMessage(contents, FileTypeMapper.Localize(StringTable.lkx(-1394859629)), MessageKind.Info);
		}
	}

	public void ShowInfo(string contents, string title)
	{
		if (!string.IsNullOrEmpty(contents))
		{
			ShowMessage(contents, title, MessageKind.Info);
		}
	}

	public void ShowWarning(string contents)
	{
		// Unlike ShowInfo there is no empty check, so an empty warning still opens a box.
		ShowMessage(contents, FileTypeMapper.Localize(StringTable.lkx(-1394844899)), MessageKind.Warning);
	}

	public SKColor ResolveColor(MessageKind type)
	{
		// Info and Question share DodgerBlue; any kind not listed falls back to Green.
		if (type == MessageKind.Error)
		{
			return SKColors.Red;
		}
		if (type == MessageKind.Info)
		{
			return SKColors.DodgerBlue;
		}
		if (type == MessageKind.Question)
		{
			return SKColors.DodgerBlue;
		}
		if (type == MessageKind.Warning)
		{
			return SKColors.Orange;
		}
		return SKColors.Green;
	}

	public void Report(Exception ex, string fullname, string version)
	{
		// Builds the name, the version, a blank line, a localized caption with a separator, then
		// the exception message; since the text is never empty, Delete always shows it as an error
		// box.
		string text = fullname + Environment.NewLine;
		text = text + version + Environment.NewLine + Environment.NewLine;
		text = text + FileTypeMapper.Localize(StringTable.lkx(-1394816534)) + StringTable.lkx(-1394825670) + Environment.NewLine;
		text += ex.Message;
		Delete(text);
	}

	public void Toggle(string Contents, bool ShowConfirm)
	{
		// The copied text itself becomes the body of the optional confirmation box.
		Clipboard.SetText(Contents);
		if (ShowConfirm)
		{
			ShowInfo(Contents, FileTypeMapper.Localize(StringTable.lkx(-1394812451)));
		}
	}
}
