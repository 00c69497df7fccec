/*
 * Runs a TCP server on PORT that pairs with one device at a time and exchanges packets framed by a
 * 4-byte big-endian length. The listener must be set before a device connects, and Start must run
 * on a thread whose SynchronizationContext is set, because every listener call is posted through
 * the context it captures. A background accept thread claims the device slot and starts a receive
 * thread for that socket. The receive thread turns folder and file packets into folders and files
 * under RecvPath. Sends from SendPasteboard and from the SendFiles thread share one lock.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using MessageSender;

namespace iTransfer
{
    class Transfer
    {
        //传输端口
        public const int PORT = 9898;

        //文件分块大小
        private const int CHUNK = 64 * 1024;

        /// <summary>
        /// Bound to every local interface. Stop closes it, which makes the blocked AcceptSocket
        /// throw and ends LoopAccept.
        /// </summary>
        private TcpListener server;

        //已配对的设备连接
        private Socket device;

        /// <summary>
        /// Keeps each packet's 4-byte head and its body together on the wire when SendPasteboard
        /// and a SendFiles thread send at the same time.
        /// </summary>
        private readonly object sendLock = new object();

        /// <summary>
        /// Captured in Start. Under a WinForms message loop, the posted callbacks run on the thread
        /// that called Start.
        /// </summary>
        private SynchronizationContext context;

        TransferListener listener;

        public void SetListener(TransferListener listener)
        {
            this.listener = listener;
        }

        public void Start()
        {
            context = SynchronizationContext.Current;
            server = new TcpListener(IPAddress.Any, PORT);
            server.Start();
            Thread acceptThread = new Thread(LoopAccept);
            // As a background thread, it does not keep the process alive once the forms have
            // closed.
            acceptThread.IsBackground = true;
            acceptThread.Start();
        }

        public void Stop()
        {
            server.Stop();
            // Clearing device before closing makes the receive thread's final CompareExchange find
            // null instead of its socket, so a stop posts no Rejected.
            Socket socket = device;
            device = null;
            if (socket != null)
            {
                socket.Close();
            }
        }

        public bool Paired()
        {
            // Stays true after Reset until the receive thread sees the closed socket and clears
            // device.
            return device != null;
        }

        //断开连接, 接收线程结束时通知Rejected
        public void Reset()
        {
            // Takes a local copy because the receive thread may set device to null at any moment.
            Socket socket = device;
            if (socket != null)
            {
                socket.Close();
            }
        }

        /// <summary>
        /// Blocks until a device connects. Any exception, such as the one Stop causes by closing
        /// the listener, ends the loop and the thread.
        /// </summary>
        private void LoopAccept()
        {
            while (true)
            {
                Socket socket;
                try
                {
                    socket = server.AcceptSocket();
                }
                catch (Exception)
                {
                    return;
                }
                //同一时间只配对一个设备
                if (Interlocked.CompareExchange(ref device, socket, null) != null)
                {
                    // The exchange stores the socket only while device is null. A second device is
                    // closed at once and sees an orderly close, while the first stays paired.
                    socket.Close();
                    continue;
                }
                context.Post(o => listener.Acepted(), null);
                // socket is declared inside the loop, so each receive thread's lambda captures its
                // own connection.
                Thread recvThread = new Thread(() => LoopReceive(socket));
                recvThread.IsBackground = true;
                recvThread.Start();
            }
        }

        /// <summary>
        /// Reads until the stream ends between or inside packets. Any exception, whether from
        /// reading or from ProcessRecv (for example a failed file write), is swallowed and also
        /// ends the connection.
        /// </summary>
        private void LoopReceive(Socket socket)
        {
            try
            {
                NetworkStream stream = new NetworkStream(socket);
                byte[] buffer;
                while ((buffer = ReadPacket(stream)) != null)
                {
                    ProcessRecv(buffer);
                }
            }
            catch (Exception)
            {
            }
            socket.Close();
            // Clears device only if it still holds this socket. After Stop it is already null, so
            // Rejected is posted only when the device hung up or Reset closed it.
            if (Interlocked.CompareExchange(ref device, null, socket) == socket)
            {
                context.Post(o => listener.Rejected(), null);
            }
        }

        //包格式: 4字节大端长度 + 包内容
        internal static byte[] ReadPacket(Stream stream)
        {
            // Returns null when the stream ends inside the head or the body.
            byte[] head = ReadBytes(stream, 4);
            if (head == null)
            {
                return null;
            }
            // Head 00 00 01 2C gives 300. With the top bit set the length comes out negative, the
            // allocation in ReadBytes throws, and the connection ends.
            int length = (head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3];
            return ReadBytes(stream, length);
        }

        /// <summary>
        /// Loops because one Read may return fewer bytes than asked. A zero return means the peer
        /// closed, and the partial data is dropped; a count of 0 returns an empty array without
        /// reading.
        /// </summary>
        private static byte[] ReadBytes(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            int index = 0;
            while (index < count)
            {
                int read = stream.Read(buffer, index, count - index);
                if (read <= 0)
                {
                    return null;
                }
                index += read;
            }
            return buffer;
        }

        private void ProcessRecv(byte[] buffer)
        {
            // Byte 0 is the version and byte 1 the type. A version mismatch drops the packet but
            // keeps the connection; an empty packet has no byte 0, so the index throws and ends
            // the connection.
            if (buffer[0] != PacketCMD.PACKET_VERSION)
            {
                context.Post(o => listener.PacketVersionFaild(), null);
                return;
            }

            // Read for each packet, so a changed receive folder applies from the next packet on.
            // Types without a case, including task begin, are ignored.
            String recvPath = Properties.Settings.Default.RecvPath;
            byte type = buffer[1];
            switch (type)
            {
                case PacketCMD.PASTEBOARD:
                    {
                        PasteboardPacket packet = new PasteboardPacket();
                        packet.Unpack(buffer);
                        context.Post(o => listener.RecvPasteboard(packet.text), null);
                    }
                    break;
                case PacketCMD.DIRECTORT:
                    {
                        DirPacket packet = new DirPacket();
                        packet.Unpack(buffer);
                        // CreateDirectory also makes missing parents and does nothing for an
                        // existing folder, so empty folders arrive too.
                        Directory.CreateDirectory(Path.Combine(recvPath, packet.dirName));
                    }
                    break;
                case PacketCMD.FILE:
                    {
                        FilePacket packet = new FilePacket();
                        packet.Unpack(buffer);
                        String path = Path.Combine(recvPath, packet.fileName);
                        Directory.CreateDirectory(Path.GetDirectoryName(path));
                        // The chunk at location 0 truncates an existing file, and later chunks
                        // open it and seek. With 3-byte chunks at 0 and 3, an older 24-byte file
                        // ends up exactly 6 bytes long; totalLength is not used on this side.
                        FileMode mode = packet.location == 0 ? FileMode.Create : FileMode.OpenOrCreate;
                        using (FileStream file = new FileStream(path, mode, FileAccess.Write))
                        {
                            file.Seek(packet.location, SeekOrigin.Begin);
                            file.Write(packet.content, 0, packet.content.Length);
                        }
                    }
                    break;
                case PacketCMD.TASKEND:
                    // Earlier chunks were written synchronously on this same thread, so the files
                    // are complete when TaskFinished runs.
                    context.Post(o => listener.TaskFinished(), null);
                    break;
            }
        }

        private void Send(Packer packet)
        {
            byte[] buffer = packet.Pack();
            // Same framing as ReadPacket: a 300-byte body gets the head 00 00 01 2C. While
            // unpaired, device is null and the send throws.
            byte[] head = { (byte)(buffer.Length >> 24), (byte)(buffer.Length >> 16), (byte)(buffer.Length >> 8), (byte)buffer.Length };
            lock (sendLock)
            {
                device.Send(head);
                device.Send(buffer);
            }
        }

        /// <summary>
        /// Sends on the calling thread, and any send exception reaches the caller. SentPasteboard
        /// is posted only after a successful send.
        /// </summary>
        public void SendPasteboard(string text)
        {
            PasteboardPacket packet = new PasteboardPacket();
            packet.text = text;
            Send(packet);
            context.Post(o => listener.SentPasteboard(), null);
        }

        public void SendFiles(string[] paths)
        {
            // The whole task runs on a background thread, bracketed by TaskBegin and TaskEnd, so
            // large files do not block the caller.
            Thread sendThread = new Thread(() =>
            {
                try
                {
                    Send(new TaskBeginPacket());
                    foreach (String path in paths)
                    {
                        // Trimming the separators first makes a folder path given as C:\photos\
                        // yield photos instead of an empty name.
                        String name = Path.GetFileName(path.TrimEnd('\\', '/'));
                        // A path that is neither an existing folder nor a readable file goes to
                        // SendFile, which reports OpenFileFaild and lets the task go on.
                        if (Directory.Exists(path))
                        {
                            SendDirectory(path, name);
                        }
                        else
                        {
                            SendFile(path, name);
                        }
                    }
                    Send(new TaskEndPacket());
                    // Posted only when every send, including TaskEnd, finished without an
                    // exception.
                    context.Post(o => listener.TaskFinished(), null);
                }
                catch (Exception)
                {
                    //连接断开, 由接收线程通知
                }
            });
            sendThread.IsBackground = true;
            sendThread.Start();
        }

        /// <summary>
        /// The folder packet goes before the contents, so the receiver creates the folder even when
        /// it is empty. Files come first, then subfolders recursively, with names relative to the
        /// top folder, such as photos\2024\a.jpg on Windows.
        /// </summary>
        private void SendDirectory(String path, String name)
        {
            DirPacket packet = new DirPacket();
            packet.dirName = name;
            Send(packet);
            foreach (String file in Directory.GetFiles(path))
            {
                SendFile(file, Path.Combine(name, Path.GetFileName(file)));
            }
            foreach (String dir in Directory.GetDirectories(path))
            {
                SendDirectory(dir, Path.Combine(name, Path.GetFileName(dir)));
            }
        }

        private void SendFile(String path, String name)
        {
            FileStream file;
            try
            {
                // A file that cannot be opened is reported with its full path and skipped without
                // ending the task.
                file = File.OpenRead(path);
            }
            catch (Exception)
            {
                context.Post(o => listener.OpenFileFaild(path), null);
                return;
            }
            using (file)
            {
                long totalLength = file.Length;
                long location = 0;
                byte[] buffer = new byte[CHUNK];
                int read;
                // The do-while sends at least one packet, so an empty file still goes out as a
                // contentless chunk at 0. A 150000-byte file goes as 65536, 65536 and 18928 bytes
                // at locations 0, 65536 and 131072, and the loop stops once location reaches
                // totalLength or Read returns 0.
                do
                {
                    read = file.Read(buffer, 0, CHUNK);
                    FilePacket packet = new FilePacket();
                    packet.fileName = name;
                    packet.location = location;
                    packet.totalLength = totalLength;
                    // Sized to exactly the bytes read, so the last chunk is not padded to CHUNK.
                    packet.content = new byte[read];
                    Buffer.BlockCopy(buffer, 0, packet.content, 0, read);
                    Send(packet);
                    location += read;
                } while (read > 0 && location < totalLength);
            }
        }
    }
}
