/// <summary>
/// Holds four strings for a timestamp, an operation, a user and a model. Each one has a get/set
/// property that reads and writes its own private field with no checks, so null or empty values are
/// stored and returned unchanged.
/// </summary>
internal sealed class AuditRecord
{
    private string timestampText;

    private string operationText;

    private string userName;

    private string modelName;

    public string timestamp
    {
        get
        {
            return timestampText;
        }
        set
        {
            timestampText = value;
        }
    }

    public string operation
    {
        get
        {
            return operationText;
        }
        set
        {
            operationText = value;
        }
    }

    public string User
    {
        get
        {
            return userName;
        }
        set
        {
            userName = value;
        }
    }

    public string model
    {
        get
        {
            return modelName;
        }
        set
        {
            modelName = value;
        }
    }
}
