/*
 * Pairs a UDP client with an IP endpoint in one value.
 */
using System.Net;
using System.Net.Sockets;

internal struct UdpSocketInfo
{
    public UdpClient Client;
    public IPEndPoint Endpoint;
}
