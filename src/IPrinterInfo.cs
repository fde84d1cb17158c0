/*
 * Printer info window contract with header, footer and version text and printed, send and closed
 * notifications. It also has busy, progress, status and report settings, plus Show and Hide to
 * control visibility.
 */
using System;

public interface IPrinterInfo
{
    string GetHeader();
    void SetHeader(string value);
    string GetFooter();
    void SetFooter(string value);
    string GetVersion();
    void SetVersion(string value);
    void AddPrinted(EventHandler handler);
    void RemovePrinted(EventHandler handler);
    void AddSend(EventHandler handler);
    void RemoveSend(EventHandler handler);
    void AddClosed(EventHandler handler);
    void RemoveClosed(EventHandler handler);
    void SetReportEnabled(bool value);
    void SetBusy(bool value);
    void SetProgress(int value);
    void SetStatus(string value);
    void Show();
    void Hide();
}
