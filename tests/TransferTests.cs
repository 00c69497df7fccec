/*
 * Drives a real Transfer on the fixed port over loopback TCP, acting as the device with raw
 * sockets and the shared packet classes. Each test gets a fresh instance: its constructor sets a
 * thread-pool SynchronizationContext, registers itself as the listener and starts the server, and
 * Dispose stops it. Listener calls land in a blocking queue that is read with a 5-second timeout.
 * Parallel runs are disabled because every instance binds the same port.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using MessageSender;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace iTransfer.Tests
{
    public class TransferTests : TransferListener, IDisposable
    {
        readonly BlockingCollection<string> events = new BlockingCollection<string>();

        readonly Transfer transfer = new Transfer();

        readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public TransferTests()
        {
            // Set before Start captures it, so posted listener calls run on thread-pool threads.
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            transfer.SetListener(this);
            transfer.Start();
        }

        public void Dispose()
        {
            // Frees port 9898 for the next test, and clears device first, so the device socket's
            // end posts no Rejected.
            transfer.Stop();
        }

        void TransferListener.Acepted() { events.Add("Acepted"); }
        void TransferListener.Rejected() { events.Add("Rejected"); }
        void TransferListener.TaskFinished() { events.Add("TaskFinished"); }
        void TransferListener.SentPasteboard() { events.Add("SentPasteboard"); }
        void TransferListener.RecvPasteboard(string text) { events.Add("RecvPasteboard " + text); }
        void TransferListener.OpenFileFaild(string text) { events.Add("OpenFileFaild " + text); }
        void TransferListener.PacketVersionFaild() { events.Add("PacketVersionFaild"); }

        string Next()
        {
            string e;
            Assert.True(events.TryTake(out e, 5000), "no listener call");
            return e;
        }

        Socket Connect()
        {
            Socket device = new TcpClient("127.0.0.1", Transfer.PORT).Client;
            // Transfer posts Acepted only after the device slot was claimed, so the test is paired
            // once this returns.
            Assert.Equal("Acepted", Next());
            return device;
        }

        static void Write(Socket device, Packer packet)
        {
            byte[] buffer = packet.Pack();
            // The two high head bytes are fixed at zero, so this frames only payloads under 65536
            // bytes; 300 gives 0, 0, 1, 44.
            device.Send(new byte[] { 0, 0, (byte)(buffer.Length >> 8), (byte)buffer.Length });
            device.Send(buffer);
        }

        [Fact]
        public void PairsOneDeviceAndDisconnects()
        {
            Socket device = Connect();
            Assert.True(transfer.Paired());
            Socket other = new TcpClient("127.0.0.1", Transfer.PORT).Client;
            // The second connection is closed at once, so Receive returns 0 for the orderly close
            // while the first stays paired.
            Assert.Equal(0, other.Receive(new byte[1]));

            transfer.Reset();
            Assert.Equal("Rejected", Next());
            Assert.False(transfer.Paired());

            device = Connect();
            // Closing from the device side ends the receive thread's read, which posts Rejected
            // and clears the pairing.
            device.Close();
            Assert.Equal("Rejected", Next());
            Assert.False(transfer.Paired());
        }

        [Fact]
        public void SendsFilesAndFolderAsOneTask()
        {
            Directory.CreateDirectory(Path.Combine(dir, "photos", "2024"));
            // 150000 random bytes span three 64 KiB chunks, so ordering and the short last chunk
            // are exercised.
            byte[] big = new byte[150000];
            new Random(1).NextBytes(big);
            File.WriteAllBytes(Path.Combine(dir, "photos", "2024", "a.jpg"), big);
            File.WriteAllBytes(Path.Combine(dir, "photos", "empty"), new byte[0]);
            File.WriteAllText(Path.Combine(dir, "note.txt"), "note");
            string missing = Path.Combine(dir, "missing.txt");
            Socket device = Connect();

            transfer.SendFiles(new[] { Path.Combine(dir, "photos"), missing, Path.Combine(dir, "note.txt") });

            var dirs = new List<string>();
            var files = new Dictionary<string, MemoryStream>();
            NetworkStream stream = new NetworkStream(device);
            Assert.Equal(PacketCMD.TASKBEGAIN, Transfer.ReadPacket(stream)[1]);
            byte[] buffer;
            while ((buffer = Transfer.ReadPacket(stream))[1] != PacketCMD.TASKEND)
            {
                if (buffer[1] == PacketCMD.DIRECTORT)
                {
                    DirPacket packet = new DirPacket();
                    packet.Unpack(buffer);
                    dirs.Add(packet.dirName);
                    continue;
                }
                FilePacket file = new FilePacket();
                file.Unpack(buffer);
                // A chunk at 0 starts a new buffer, and each later chunk must begin exactly where
                // the previous one ended.
                if (file.location == 0)
                {
                    files[file.fileName] = new MemoryStream();
                }
                Assert.Equal(files[file.fileName].Length, file.location);
                files[file.fileName].Write(file.content, 0, file.content.Length);
            }
            // Folder packets come before their contents. The names use backslashes, as
            // Path.Combine builds them on Windows.
            Assert.Equal(new[] { @"photos", @"photos\2024" }, dirs);
            Assert.Equal(big, files[@"photos\2024\a.jpg"].ToArray());
            // The empty file still produced one contentless chunk at location 0.
            Assert.Empty(files[@"photos\empty"].ToArray());
            Assert.Equal("note", System.Text.Encoding.UTF8.GetString(files["note.txt"].ToArray()));
            // The missing path produced no file packet, only an OpenFileFaild report.
            Assert.Equal(3, files.Count);
            // Both calls are posted from the send thread to thread-pool threads, so their order is
            // not fixed and they are sorted before comparing.
            Assert.Equal(new[] { "OpenFileFaild " + missing, "TaskFinished" }, new[] { Next(), Next() }.OrderBy(e => e));
        }

        [Fact]
        public void SendsPasteboard()
        {
            Socket device = Connect();
            // SendPasteboard returns after the packet is on the socket, so it can be read at once.
            transfer.SendPasteboard("hello 你好");
            PasteboardPacket packet = new PasteboardPacket();
            packet.Unpack(Transfer.ReadPacket(new NetworkStream(device)));
            Assert.Equal("hello 你好", packet.text);
            Assert.Equal("SentPasteboard", Next());
        }

        [Fact]
        public void ReceivesPasteboard()
        {
            Socket device = Connect();
            Write(device, new PasteboardPacket { text = "from device" });
            Assert.Equal("RecvPasteboard from device", Next());
        }

        [Fact]
        public void ReceivesFolderUnderRecvPath()
        {
            // Changed in memory only; Transfer reads it for each received packet.
            Properties.Settings.Default.RecvPath = dir;
            string target = Path.Combine(dir, "photos", "2024", "a.jpg");
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            // The older, longer file checks that the chunk at location 0 truncates; otherwise its
            // tail would remain after the 6 new bytes.
            File.WriteAllText(target, "an older and longer file");
            Socket device = Connect();

            Write(device, new TaskBeginPacket());
            Write(device, new DirPacket { dirName = @"photos\2024" });
            Write(device, new DirPacket { dirName = @"photos\empty dir" });
            Write(device, new FilePacket { fileName = @"photos\2024\a.jpg", location = 0, totalLength = 6, content = new byte[] { 1, 2, 3 } });
            Write(device, new FilePacket { fileName = @"photos\2024\a.jpg", location = 3, totalLength = 6, content = new byte[] { 4, 5, 6 } });
            Write(device, new FilePacket { fileName = @"photos\b.txt", location = 0, totalLength = 0, content = new byte[0] });
            Write(device, new TaskEndPacket());

            // TaskEnd is handled after the earlier packets on the same receive thread, so the
            // files are already written when this arrives.
            Assert.Equal("TaskFinished", Next());
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6 }, File.ReadAllBytes(target));
            Assert.True(Directory.Exists(Path.Combine(dir, "photos", "empty dir")));
            Assert.Equal(0, new FileInfo(Path.Combine(dir, "photos", "b.txt")).Length);
        }

        [Fact]
        public void PacketOfAnotherVersionFails()
        {
            Socket device = Connect();
            // Length 2, then payload 1 and PASTEBOARD; the version byte 1 must differ from
            // PacketCMD.PACKET_VERSION for this to be rejected.
            device.Send(new byte[] { 0, 0, 0, 2, 1, PacketCMD.PASTEBOARD });
            Assert.Equal("PacketVersionFaild", Next());
        }
    }
}
