internal interface UploadServiceBase {
    string UploadUrl { get; set; }

    string FilePath { get; set; }

    string FormFieldName { get; set; }

    CompletionCallback CompletedCallback { get; set; }

    LogMessageHandler ProgressCallback { get; set; }

    bool IsUploading();

    /// <summary>
    /// Takes every field at once and returns a string. The separate getters and setters cover the
    /// same url, file, form field, callback and progress handler.
    /// </summary>
    string Configure(string cloudServer, string filename, string print_id, CompletionCallback cb, LogMessageHandler on_prog);

    void CancelUpload();

    void Upload();

    bool HasRemoteBox();
}
