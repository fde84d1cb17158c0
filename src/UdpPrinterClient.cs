/*
 * Talks to printers over UDP through one client bound to the local port. The constructor starts a
 * receive loop in OnReceive, which stores each datagram in a shared response list and in the
 * last-response fields. Each request goes through SendBytes, which clears that list and sends
 * either to the chosen printer or to a broadcast address; it then polls for a reply or sleeps for
 * the whole timeout. Query methods read the collected responses under syncRoot. ShowDialog must
 * first store the file, name and callbacks; Close then uploads numbered chunks followed by two
 * closing commands.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

internal sealed class UdpPrinterClient : DocumentModel, IDisposable
{
    public CompletionCallback GetCallback()
    {
        return this.callback;
    }

    public void SetCallback(CompletionCallback value)
    {
        this.callback = value;
    }

    public LogMessageHandler GetPrompt()
    {
        return this.logHandler;
    }

    public void SetPrompt(LogMessageHandler value)
    {
        this.logHandler = value;
    }

    public string GetBody()
    {
        return this.filePath;
    }

    public void SetBody(string value)
    {
        this.filePath = value;
    }

    public string GetCaption()
    {
        return this.caption;
    }

    public void SetCaption(string value)
    {
        this.caption = value;
    }

    private UdpClient udpClient;

    private int localPort;

    private int remotePort;

    /// <summary>
    /// When null, sends are broadcast on the local subnet; ShowDialog sets it to the printer chosen
    /// for the upload.
    /// </summary>
    private DocumentItem targetItem;

    /// <summary>
    /// Replaced by a new list at the start of every send, so it holds only datagrams received since
    /// the latest request; OnReceive and the query methods lock syncRoot around it.
    /// </summary>
    private List<string> responses = new List<string>();

    private string lastResponse;

    /// <summary>
    /// SendBytes counts a reply as belonging to the current request only if receiveTime is not
    /// earlier than sendTime.
    /// </summary>
    private DateTime sendTime;

    private long sendTicks;

    private DateTime receiveTime;

    private long receiveTicks;

    private int waitedMilliseconds;

    /// <summary>
    /// A plain flag: a second send while one is in progress returns false at once instead of
    /// waiting.
    /// </summary>
    private bool isSending;

    private readonly object syncRoot = new object();

    /// <summary>
    /// Chunk index the printer asked to have resent, or -1 when none; SendBytes sets it and
    /// UploadChunks consumes it.
    /// </summary>
    private int resendChunkIndex = -1;

    private bool isUploading;

    private bool isListening;

    /// <summary>
    /// Set by Reset and checked before each send attempt in UploadChunks, which clears it when it
    /// stops.
    /// </summary>
    private bool cancelRequested;

    private string lastCommand = string.Empty;

    private CompletionCallback callback;

    private LogMessageHandler logHandler;

    private string filePath;

    private string caption;

    /// <summary>
    /// Binding happens here, so construction fails if localPort is already in use; the receive loop
    /// starts at once and runs until Dispose.
    /// </summary>
    public UdpPrinterClient(int localPort, int remotePort)
    {
        this.remotePort = remotePort;
        this.localPort = localPort;
        this.udpClient = new UdpClient(this.localPort);
        this.udpClient.EnableBroadcast = true;
        UdpSocketInfo state = default(UdpSocketInfo);
        state.Endpoint = new IPEndPoint(IPAddress.Any, localPort);
        state.Client = this.udpClient;
        this.isListening = true;
        this.udpClient.BeginReceive(new AsyncCallback(this.OnReceive), state);
    }

    public List<DocumentItem> GetItems()
    {
        // Sends without waiting for a reply, so SendBytes sleeps the full second and every
        // datagram arriving in that window stays in responses; each one containing both markers
        // becomes a DocumentItem on remotePort.
        this.SendCommand(StringTable.GetString(-1394810039), 1000, false);
        List<DocumentItem> items = new List<DocumentItem>();
        lock (this.syncRoot)
        {
            foreach (string response in this.responses)
            {
                if (response.Contains(StringTable.GetString(-1394810052)) && response.Contains(StringTable.GetString(-1394810079)))
                {
                    items.Add(new DocumentItem(response, this.remotePort));
                }
            }
        }
        return items.ToList<DocumentItem>();
    }

    public string GetDescription()
    {
        this.SendCommand(StringTable.GetString(-1394810089), 600, true);
        return this.lastResponse;
    }

    public List<string> GetLabels()
    {
        this.SendCommand(StringTable.GetString(-1394810085), 1000, false);
        List<string> result;
        lock (this.syncRoot)
        {
            // Keeps lines containing either marker, then removes from each line every occurrence
            // of its last separator-delimited piece and trims the trailing space.
            List<string> matches = this.responses.Where((string line) => line.Contains(StringTable.GetString(-1394810030)) || line.Contains(StringTable.GetString(-1394810041))).ToList<string>();
            List<string> labels = new List<string>();
            foreach (string line in matches)
            {
                string[] parts = line.Split(new string[]
                {
                    StringTable.GetString(-1394820649)
                }, StringSplitOptions.RemoveEmptyEntries);
                string item = line.Replace(parts[parts.Length - 1], string.Empty).TrimEnd();
                labels.Add(item);
            }
            result = labels;
        }
        return result;
    }

    /// <summary>
    /// Returns an empty string when the file exists, can be opened and name is non-empty, and an
    /// error text otherwise. Item, path and name are stored even on failure; the callbacks are
    /// stored only on success.
    /// </summary>
    public string ShowDialog(DocumentItem item, string path, string name, CompletionCallback completion = null, LogMessageHandler log = null)
    {
        this.targetItem = item;
        this.SetBody(path);
        this.SetCaption(name);
        if (!File.Exists(path))
        {
            return string.Format(ResourceStrings.FileNotFound(), path);
        }
        if (!ArgumentQuoter.CanOpenForReading(path))
        {
            return string.Format(ResourceStrings.FileNotFoundUnreadable(), path);
        }
        if (string.IsNullOrEmpty(name))
        {
            return ResourceStrings.PrinterUnreachable() + StringTable.GetString(-1394820649) + ResourceStrings.CheckConnectionRetry();
        }
        this.SetCallback(completion);
        this.SetPrompt(log);
        return string.Empty;
    }

    public void UploadChunks(byte[] data, string fileName)
    {
        // The opening command must be acknowledged; otherwise the callback receives the printer's
        // last response and no data is sent.
        if (!this.SendCommand(StringTable.GetString(-1394810111) + fileName, 1000, true))
        {
            this.GetCallback()(true, null, this.lastResponse);
            return;
        }
        this.isUploading = true;
        int chunkSize = 1280;
        // For 3000 bytes: 3000 / 1280 = 2 with remainder 440, so there are three chunks and the
        // last holds 440 bytes.
        int chunkCount = data.Length / chunkSize;
        int remainder = data.Length % chunkSize;
        if (remainder > 0)
        {
            chunkCount++;
        }
        byte[] chunk = new byte[chunkSize];
        for (int i = 0; i < chunkCount; i++)
        {
            if (i == chunkCount - 1 && remainder > 0)
            {
                chunk = new byte[remainder];
                Array.Copy(data, i * chunkSize, chunk, 0, remainder);
            }
            else
            {
                chunk = new byte[chunkSize];
                Array.Copy(data, i * chunkSize, chunk, 0, chunkSize);
            }
            // The sequence is written little-endian into header bytes 1 to 3; chunk 100 gives 500,
            // stored as 0xF4, 0x01, 0x00.
            int sequence = 5 * i;
            byte[] header = new byte[4];
            header[0] = 0;
            header[1] = (byte)sequence;
            header[2] = (byte)(sequence >> 8);
            header[3] = (byte)(sequence >> 16);
            byte[] payload = ArrayUtil.mit(chunk, header);
            // The trailer is the checksum byte from HexChecksum.Checksum over the combined
            // payload, followed by the constant byte 131.
            byte[] trailer = new byte[]
            {
                HexChecksum.Checksum(payload),
                131
            };
            byte[] buffer = ArrayUtil.mit(payload, trailer);
            int attempt = 1;
            bool sent = false;
            // Each chunk gets at most ten send attempts, and the eleventh pass aborts the upload;
            // a pending cancel is honoured before each attempt.
            while (!sent)
            {
                if (attempt > 10)
                {
                    this.isUploading = false;
                    this.GetCallback()(true, null, ResourceStrings.UploadRefused() + StringTable.GetString(-1394810634));
                    return;
                }
                if (this.cancelRequested)
                {
                    this.cancelRequested = false;
                    this.isUploading = false;
                    this.GetCallback()(true, null, ResourceStrings.PrinterNoAnswer());
                    return;
                }
                sent = this.SendBytes(buffer, 1000, true);
                // A resend request counts as progress: setting i to the requested index minus one
                // makes the loop's i++ resume at that chunk, so a request for chunk 3 sets i to 2.
                if (!sent && this.resendChunkIndex != -1)
                {
                    sent = true;
                    i = this.resendChunkIndex - 1;
                    this.resendChunkIndex = -1;
                }
                attempt++;
            }
            // Progress uses 1000-byte kilobytes of whole chunks: i = 10 gives 12800 / 1000 = 12,
            // and eight chunks give a total of 10.
            int doneKilobytes = (int)((float)i * (float)chunkSize / 1000f);
            int totalKilobytes = (int)((float)chunkCount * (float)chunkSize / 1000f);
            this.GetPrompt()(StringTable.GetString(-1394810674) + doneKilobytes.ToString() + StringTable.GetString(-1394826796) + totalKilobytes.ToString() + StringTable.GetString(-1394810691), i, chunkCount, fileName);
        }
        // After all chunks, the total byte count and then the file name are sent as closing
        // commands, each needing an acknowledgement; only when both succeed does the callback get
        // false with no message.
        if (!this.SendCommand(StringTable.GetString(-1394810717) + data.Length.ToString(), 1000, true))
        {
            this.isUploading = false;
            this.GetCallback()(true, null, ResourceStrings.PrinterAnswered() + StringTable.GetString(-1394820640) + this.lastResponse + StringTable.GetString(-1394822918));
            return;
        }
        if (!this.SendCommand(StringTable.GetString(-1394810734) + fileName, 1000, true))
        {
            this.isUploading = false;
            this.GetCallback()(true, null, ResourceStrings.PrinterAnswered() + StringTable.GetString(-1394820640) + this.lastResponse + StringTable.GetString(-1394822918));
            return;
        }
        this.isUploading = false;
        this.GetCallback()(false, null, null);
    }

    public string FormatMessage(string message)
    {
        this.SendCommand(StringTable.GetString(-1394810745) + message, 600, true);
        return this.lastResponse;
    }

    private bool SendCommand(string command, int timeout, bool waitForReply)
    {
        // Commands are ASCII-encoded and remembered in lastCommand before sending.
        this.lastCommand = command;
        byte[] bytes = Encoding.ASCII.GetBytes(command);
        return this.SendBytes(bytes, timeout, waitForReply);
    }

    private bool SendBytes(byte[] data, int timeout, bool waitForReply)
    {
        if (this.isSending)
        {
            return false;
        }
        this.isSending = true;
        this.waitedMilliseconds = 0;
        lock (this.syncRoot)
        {
            this.responses = new List<string>();
        }
        try
        {
            IPEndPoint endPoint;
            if (this.targetItem == null)
            {
                byte[] addressBytes = this.GetLocalIPv4Address().GetAddressBytes();
                addressBytes[3] = 255;
                endPoint = new IPEndPoint(new IPAddress(addressBytes), this.remotePort);
            }
            else
            {
                endPoint = new IPEndPoint(IPAddress.Parse(this.targetItem.GetAddress()), this.targetItem.GetPort());
            }
            this.sendTime = DateTime.Now;
            this.sendTicks = this.sendTime.Ticks;
            this.udpClient.Send(data, data.Length, endPoint);
        }
        catch
        {
            // A failed send clears the busy flag before rethrowing, so later sends are not
            // blocked.
            this.isSending = false;
            throw;
        }
        if (waitForReply)
        {
            // Polls every 20 ms until a reply newer than the send arrives or the timeout elapses;
            // a 1000 ms timeout allows at most 50 polls.
            while (this.waitedMilliseconds < timeout && this.receiveTime < this.sendTime)
            {
                Thread.Sleep(20);
                this.waitedMilliseconds += 20;
            }
            this.isSending = false;
            foreach (string response in this.responses)
            {
                // A response with the resend marker carries a byte position before its first
                // comma; dividing by the 1280-byte chunk size gives the chunk to resend, so 3840
                // gives chunk 3.
                if (response.Contains(StringTable.GetString(-1394810744)))
                {
                    int position = int.Parse(response.Split(new char[]
                    {
                        ','
                    })[0].Replace(StringTable.GetString(-1394810757), string.Empty));
                    this.resendChunkIndex = position / 1280;
                }
            }
            // Success needs a reply received after the send whose first two characters match the
            // acknowledgement marker; a null or one-character last response counts as failure.
            return this.receiveTime >= this.sendTime && this.lastResponse != null && this.lastResponse.Length >= 2 && this.lastResponse.Substring(0, 2).Equals(StringTable.GetString(-1394810771));
        }
        // Without waiting, the full timeout is slept anyway so that broadcast replies can
        // accumulate, and the send always reports success.
        Thread.Sleep(timeout);
        this.isSending = false;
        return true;
    }

    private void OnReceive(IAsyncResult result)
    {
        // Once Dispose clears isListening, the callback returns without re-arming, which ends the
        // receive loop.
        if (!this.isListening)
        {
            return;
        }
        UdpSocketInfo state = (UdpSocketInfo)result.AsyncState;
        byte[] bytes;
        try
        {
            bytes = state.Client.EndReceive(result, ref state.Endpoint);
        }
        catch (SocketException)
        {
            // A socket error on one receive is skipped and listening continues.
            state.Client.BeginReceive(new AsyncCallback(this.OnReceive), state);
            return;
        }
        // receiveTime is set before the list append; SendBytes compares it against its own
        // sendTime.
        this.lastResponse = Encoding.ASCII.GetString(bytes);
        this.receiveTime = DateTime.Now;
        this.receiveTicks = this.receiveTime.Ticks;
        lock (this.syncRoot)
        {
            this.responses.Add(this.lastResponse);
        }
        state.Client.BeginReceive(new AsyncCallback(this.OnReceive), state);
    }

    public void Dispose()
    {
        // Clearing isListening first stops OnReceive from re-arming when Close ends the pending
        // receive.
        this.isListening = false;
        this.udpClient.Close();
    }

    /// <summary>
    /// True while a send is in flight or an upload is running.
    /// </summary>
    public bool GetHasResult()
    {
        if (this.isSending)
        {
            return true;
        }
        return this.isUploading;
    }

    /// <summary>
    /// Reads the file at the path stored by ShowDialog and uploads it on the thread pool under the
    /// stored caption, so this returns before the upload ends; only read errors are reported here,
    /// and upload outcomes go to the callback.
    /// </summary>
    public void Close()
    {
        try
        {
            byte[] bytes = File.ReadAllBytes(this.GetBody());
            Task.Run(delegate ()
            {
                this.UploadChunks(bytes, this.GetCaption());
            });
        }
        catch (Exception)
        {
            AppHost.GetTheme().Delete(ResourceStrings.FileNotFound());
        }
    }

    public void Reset()
    {
        // Only requests cancellation; UploadChunks acts on it at its next send attempt.
        this.cancelRequested = true;
    }

    /// <summary>
    /// Returns the host's first IPv4 address and throws when there is none; SendBytes uses it to
    /// form the broadcast address.
    /// </summary>
    public IPAddress GetLocalIPv4Address()
    {
        foreach (IPAddress address in Dns.GetHostEntry(Dns.GetHostName()).AddressList)
        {
            if (address.AddressFamily == AddressFamily.InterNetwork)
            {
                return address;
            }
        }
        throw new Exception(StringTable.GetString(-1394810796));
    }
}
