/*
 * Command-line sender that packs one value into a message packet and sends it as a single UDP
 * datagram to port 8888 on the local machine. The first argument picks the packet type and the
 * second is the content.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace MessageSender
{
    internal static class Program
    {
        /// <summary>
        /// Packets over 1024 bytes are dropped without any error. With the 2-byte header, text or a
        /// path may use at most 1022 UTF-8 bytes; 1023 bytes make 1025 and nothing is sent.
        /// </summary>
        static void SendBuffer(byte[] buffer)
        {
            // 过大不传
            if (buffer.Length > 1024)
            {
                return;
            }

            IPEndPoint remoteEP = new IPEndPoint(IPAddress.Parse("127.0.0.1"), 8888);
            // A new socket is opened and closed for each send.
            Socket sender = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);

            sender.SendTo(buffer, buffer.Length, SocketFlags.None, remoteEP);

            sender.Close();
        }

        static void Main(string[] args)
        {

            // With fewer than two arguments, the program exits without sending.
            if (args.Length < 2)
            {
                return;
            }

            IPEndPoint remoteEP = new IPEndPoint(IPAddress.Parse("127.0.0.1"), 8888);
            Socket sender = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);

            string param = args[0];
            string sendBuffer = args[1];

            // "-f" sends args[1] as a file path and "-t" sends it as text; any other flag sends
            // nothing.
            if (param.Equals("-f"))
            {
                MSGFilePacket packet = new MSGFilePacket();
                packet.filePath = sendBuffer;
                SendBuffer(packet.Pack());
            }
            else if (param.Equals("-t"))
            {
                MSGTextPacket packet = new MSGTextPacket();
                packet.text = sendBuffer;
                SendBuffer(packet.Pack());
            }

            sender.Close();
        }
    }
}
