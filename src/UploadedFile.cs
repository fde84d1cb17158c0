/*
 * Holds an uploaded file's id, name and Base64 content, decoding the content to bytes on demand.
 */
using System;

internal sealed class UploadedFile
{
    private Guid id;
    private string name;
    private string fileDataBase64;

    public Guid Id { get { return id; } set { id = value; } }
    public string Name { get { return name; } set { name = value; } }
    public string FileDataBase64 { get { return fileDataBase64; } set { fileDataBase64 = value; } }
    /// <summary>
    /// Decodes anew on each call; Convert.FromBase64String throws on a null or malformed string.
    /// </summary>
    public byte[] GetFileBytes() { return Convert.FromBase64String(FileDataBase64); }
}
