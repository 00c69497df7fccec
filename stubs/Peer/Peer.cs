// Stand-in for the device that pairs with the tray program, which cannot be had here.
// mono Peer.exe HOST PORT RECVDIR: connects to iTransfer's transfer port, prints each packet it
// receives and saves received files and folders under RECVDIR. Standard input, one command a line:
// "t TEXT" sends TEXT as clipboard text, "f PATH" sends a file or folder as one task. End of input
// hangs up.
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace MessageSender
{
    static class Peer
    {
        static Socket socket;

        static string recvDir;

        static void Main(string[] args)
        {
            recvDir = args[2];
            socket = new TcpClient(args[0], int.Parse(args[1])).Client;
            Console.WriteLine("connected");
            new Thread(Receive) { IsBackground = true }.Start();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.StartsWith("t "))
                {
                    Send(new PasteboardPacket { text = line.Substring(2) });
                }
                else if (line.StartsWith("f "))
                {
                    string path = line.Substring(2).TrimEnd('/');
                    Send(new TaskBeginPacket());
                    SendPath(path, Path.GetFileName(path));
                    Send(new TaskEndPacket());
                }
            }
            socket.Shutdown(SocketShutdown.Both);
            socket.Close();
        }

        static void SendPath(string path, string name)
        {
            if (Directory.Exists(path))
            {
                Send(new DirPacket { dirName = name });
                foreach (string entry in Directory.GetFileSystemEntries(path))
                {
                    SendPath(entry, name + "\\" + Path.GetFileName(entry));
                }
                return;
            }
            byte[] data = File.ReadAllBytes(path);
            int location = 0;
            do
            {
                int count = Math.Min(64 * 1024, data.Length - location);
                byte[] content = new byte[count];
                Buffer.BlockCopy(data, location, content, 0, count);
                Send(new FilePacket { fileName = name, location = location, totalLength = data.Length, content = content });
                location += count;
            } while (location < data.Length);
        }

        static void Send(Packer packet)
        {
            byte[] buffer = packet.Pack();
            byte[] head = { (byte)(buffer.Length >> 24), (byte)(buffer.Length >> 16), (byte)(buffer.Length >> 8), (byte)buffer.Length };
            socket.Send(head);
            socket.Send(buffer);
        }

        static byte[] Read(int count)
        {
            byte[] buffer = new byte[count];
            for (int index = 0, read; index < count; index += read)
            {
                read = socket.Receive(buffer, index, count - index, SocketFlags.None);
                if (read <= 0)
                {
                    return null;
                }
            }
            return buffer;
        }

        static void Receive()
        {
            byte[] head;
            while ((head = Read(4)) != null)
            {
                byte[] buffer = Read((head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3]);
                if (buffer == null)
                {
                    break;
                }
                switch (buffer[1])
                {
                    case PacketCMD.PASTEBOARD:
                        PasteboardPacket text = new PasteboardPacket();
                        text.Unpack(buffer);
                        Console.WriteLine("pasteboard: " + text.text);
                        break;
                    case PacketCMD.DIRECTORT:
                        DirPacket dir = new DirPacket();
                        dir.Unpack(buffer);
                        Console.WriteLine("folder: " + dir.dirName);
                        Directory.CreateDirectory(LocalPath(dir.dirName));
                        break;
                    case PacketCMD.FILE:
                        FilePacket file = new FilePacket();
                        file.Unpack(buffer);
                        Console.WriteLine("file: " + file.fileName + " at " + file.location + " of " + file.totalLength);
                        string path = LocalPath(file.fileName);
                        Directory.CreateDirectory(Path.GetDirectoryName(path));
                        using (FileStream stream = new FileStream(path, file.location == 0 ? FileMode.Create : FileMode.OpenOrCreate))
                        {
                            stream.Seek(file.location, SeekOrigin.Begin);
                            stream.Write(file.content, 0, file.content.Length);
                        }
                        break;
                    case PacketCMD.TASKBEGAIN:
                        Console.WriteLine("task begin");
                        break;
                    case PacketCMD.TASKEND:
                        Console.WriteLine("task end");
                        break;
                }
            }
            Console.WriteLine("disconnected");
            Environment.Exit(0);
        }

        static string LocalPath(string name)
        {
            return Path.Combine(recvDir, name.Replace('\\', Path.DirectorySeparatorChar));
        }
    }
}
