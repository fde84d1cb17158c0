/*
 * Declares a showable message view with title, body, footer, icon name, text and background
 * colors, a timeout in seconds, a width limit, and wrap, modal, cancel and auto-focus flags. It
 * also holds a selected string value and a placeholder. Notifications for confirm, cancel, open,
 * close, key press and focus come as Add/Remove EventHandler pairs.
 */
using SkiaSharp;
using System;

public interface IMessageView : IInteractive, IFormHost
{
    void Show();

    void Hide();

    void SetDisplayName(string p0);

    void SetTitle(string p0);

    void SetBody(string p0);

    void SetFooterText(string p0);

    void SetIconName(string p0);

    void SetTextColor(SKColor p0);

    void SetTimeoutSeconds(int p0);

    void SetMaxWidth(int p0);

    void SetWrapText(bool p0);

    void SetModal(bool p0);

    void AddConfirmed(EventHandler p0);

    void RemoveConfirmed(EventHandler p0);

    string GetSelectedValue();

    void SetSelectedValue(string p0);

    void SetPlaceholder(string p0);

    void SetBackgroundColor(SKColor p0);

    void AddCancelled(EventHandler p0);

    void RemoveCancelled(EventHandler p0);

    void AddOpened(EventHandler p0);

    void RemoveOpened(EventHandler p0);

    void AddClosed(EventHandler p0);

    void RemoveClosed(EventHandler p0);

    void AddKeyPressed(EventHandler p0);

    void RemoveKeyPressed(EventHandler p0);

    void SetCancelable(bool p0);

    void AddFocusChanged(EventHandler p0);

    void RemoveFocusChanged(EventHandler p0);

    void SetAutoFocus(bool p0);
}
