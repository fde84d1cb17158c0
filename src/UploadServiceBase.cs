internal interface UploadServiceBase {
    string GetHeading();
    void SetHeading(string value);

    string GetBody();

    void SetBody(string value);

    string GetFooter();

    void SetFooter(string value);

    CompletionCallback GetCallback();

    void SetCallback(CompletionCallback value);

    LogMessageHandler GetPrompt();

    void SetPrompt(LogMessageHandler value);

    bool GetIsVisible();

    /// <summary>
    /// Takes every field at once and returns a string. The separate getters and setters cover the
    /// same heading, body, footer, callback and prompt.
    /// </summary>
    string ShowDialog(string heading, string body, string footer, CompletionCallback callback, LogMessageHandler prompt);

    void Close();

    void Reset();

    bool GetHasResult();
}
