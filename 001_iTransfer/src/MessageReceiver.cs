/*
 * Listens for UDP datagrams on the loopback address, port 8888, and turns them into file-path or
 * text requests for a listener. StartReceive captures the caller's synchronization context and
 * starts a thread that reads each datagram, checks its version and type bytes, unpacks it and
 * posts the result to that context, so listener calls run on the starting thread. StopReceive
 * clears the loop flag and closes the socket to end that thread.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace iTransfer
{
    class MessageReceiver
    {
        private Socket socket;

        private IPEndPoint ipet;

        private IPEndPoint client;

        private Boolean isLoop;

        private SynchronizationContext context;

        MessageReceiverListener listener;

        public MessageReceiver()
        {
            // Bound to loopback only, so only processes on this machine can reach it; binding
            // happens in the constructor.
            ipet = new IPEndPoint(IPAddress.Loopback, 8888);
            client = new IPEndPoint(IPAddress.Any, 0);
            socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            socket.Bind(ipet);
        }

        public void SetListener(MessageReceiverListener listener)
        {
            this.listener = listener;
        }

        private void LoopReceiveMessage()
        {
            byte[] buffer = new byte[1024];
            EndPoint remote = client;
            while (isLoop)
            {
                int count;
                try
                {
                    // Blocks until a datagram arrives; when StopReceive closes the socket this
                    // throws, and the filter below swallows it only because isLoop is already
                    // false.
                    count = socket.ReceiveFrom(buffer, ref remote);
                }
                catch (Exception) when (!isLoop)
                {
                    // StopReceive closed the socket
                    break;
                }
                // Each datagram is copied to an array of its exact length, since the unpackers
                // take the payload size from the array length.
                if (count > 0)
                {
                    byte[] buf = new byte[count];
                    Buffer.BlockCopy(buffer, 0, buf, 0, count);
                    ProcessRecv(buf);
                }
            }
        }

        private void ProcessRecv(byte[] buffer)
        {
            byte version = buffer[0];
            // Datagrams with another version byte are dropped, as are unknown type bytes in the
            // switch.
            if (version != PacketCMD.MSG_VERSION)
            {
                return;
            }

            byte type = buffer[1];
            switch (type)
            {
                case PacketCMD.MSG_FILE:
                    {
                        MSGFilePacket packet = new MSGFilePacket();
                        packet.Unpack(buffer);
                        context.Post(this.NotifyListenerReceiveFile, packet.filePath);
                    }
                    break;
                case PacketCMD.MSG_TEXT:
                    {
                        MSGTextPacket packet = new MSGTextPacket();
                        packet.Unpack(buffer);
                        context.Post(this.NotifyListenerReceiveText, packet.text);
                    }
                    break;
            }
        }

        public void StartReceive()
        {
            if (isLoop)
            {
                return;
            }
            // Must be called on the thread that should receive listener callbacks, such as the UI
            // thread.
            context = SynchronizationContext.Current;
            isLoop = true;
            ThreadStart childThreadDelegate = new ThreadStart(LoopReceiveMessage);
            Thread myChildThread = new Thread(childThreadDelegate);
            myChildThread.Start();
        }

        public void StopReceive()
        {
            // The flag is cleared before closing so the receive loop treats the resulting
            // exception as a stop.
            isLoop = false;
            socket.Close();
        }

        private void NotifyListenerReceiveFile(object obj)
        {
            if (listener != null)
            {
                listener.ReceiveFile((String)obj);
            }
        }

        private void NotifyListenerReceiveText(object obj)
        {
            if (listener != null)
            {
                listener.ReceiveText((String)obj);
            }
        }
    }
}
