using System.Xml.Serialization;

[XmlType("File")]
internal sealed class FileEntry
{
    private string path;
    private string name;
    private string contentType;
    private TransformationMatrix info;
    public string GetPath()
    {
        return this.path;
    }
    public void SetPath(string v)
    {
        this.path = v;
    }
    public string GetName()
    {
        return this.name;
    }
    public void SetName(string v)
    {
        this.name = v;
    }
    public string GetContentType()
    {
        return this.contentType;
    }
    public void SetContentType(string v)
    {
        this.contentType = v;
    }
    public TransformationMatrix GetInfo()
    {
        return this.info;
    }
    public void SetInfo(TransformationMatrix v)
    {
        this.info = v;
    }
}
