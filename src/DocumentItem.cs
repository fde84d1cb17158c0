using System;
using System.Linq;

/// <summary>
/// A printer that answered the network discovery: its reply is a row of KEY:value words, of which
/// IP and NAME are kept, with the port the reply came to.
/// </summary>
public sealed class DocumentItem
{
    private readonly string address = string.Empty;
    private readonly string name = string.Empty;
    private readonly int port;

    public DocumentItem(string response, int port)
    {
        this.port = port;
        foreach (string word in response.Split(new[] { ' ', '\r', '\n', '\t' }, StringSplitOptions.RemoveEmptyEntries))
        {
            int colon = word.IndexOf(':');
            if (colon <= 0)
            {
                continue;
            }
            string key = word.Substring(0, colon).ToUpperInvariant();
            if (key == "IP")
            {
                address = word.Substring(colon + 1);
            }
            else if (key == "NAME")
            {
                name = word.Substring(colon + 1);
            }
        }
    }

    public string GetAddress() => address;

    public int GetPort() => port;

    public override string ToString() => name + " (" + address + ")";
}
