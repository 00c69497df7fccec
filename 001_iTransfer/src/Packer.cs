/*
 * Defines the byte layouts for packets sent between peers and for local messages. Every packet
 * starts with a version byte and a type byte from PacketCMD; each Pack builds the bytes, and each
 * Unpack fills fields from a whole received buffer, skipping those two header bytes without
 * checking them, since callers dispatch on them first. Variable-length payloads carry no length
 * field and run to the end of the buffer, except the file name in FilePacket, which is
 * length-prefixed.
 */
using System;
using System.Text;
using MessageSender;

namespace iTransfer
{
    class PacketCMD
    {
        /// <summary>
        /// Two families share these values: PACKET_VERSION with types 0x01 to 0x05 for transfer
        /// packets, and MSG_VERSION with 0x01 and 0x02 for local messages; the codes overlap, so
        /// the channel a packet arrives on decides its meaning.
        /// </summary>
        public const byte PACKET_VERSION = 0x00;

        public const byte PASTEBOARD = 0x01;

        public const byte FILE = 0x02;

        public const byte DIRECTORT = 0x03;

        public const byte TASKBEGAIN = 0x04;

        public const byte TASKEND = 0x05;

        public const byte MSG_VERSION = 0x00;

        public const byte MSG_FILE = 0x01;

        public const byte MSG_TEXT = 0x02;
    }

    class FilePacket : Packer
    {
        public String fileName;

        public long location;

        public long totalLength;

        public byte[] content;

        public byte[] Pack()
        {
            // Paths travel with forward slashes; Unpack turns them back into backslashes.
            String name = fileName.Replace(@"\", "/");
            byte[] filename = Encoding.UTF8.GetBytes(name);
            // Example: name a/b.txt (7 bytes) with 100 content bytes gives 2 + 2 + 7 + 8 + 8 + 100
            // = 127 bytes; the first 2 cover version and type.
            int count = 2;              //type
            count += 2;            //length
            count += filename.Length;     //filename
            count += 8;                //total length
            count += 8;                //location
            count += content.Length;      //content
            byte[] buffer = new byte[count];
            int index = 0;
            buffer[index++] = PacketCMD.PACKET_VERSION;          //version
            buffer[index++] = PacketCMD.FILE;          //type
            // The name length fills two bytes, high byte first, which hold values up to 65535.
            buffer[index++] = (byte)((filename.Length >> 8) & 0xff);
            buffer[index++] = (byte)(filename.Length & 0xff);
            Buffer.BlockCopy(filename, 0, buffer, index, filename.Length);
            index += filename.Length;

            // Total length is written as an 8-byte big-endian value, most significant byte first.
            buffer[index++] = (byte)((totalLength >> 56) & 0xff);
            buffer[index++] = (byte)((totalLength >> 48) & 0xff);
            buffer[index++] = (byte)((totalLength >> 40) & 0xff);
            buffer[index++] = (byte)((totalLength >> 32) & 0xff);
            buffer[index++] = (byte)((totalLength >> 24) & 0xff);
            buffer[index++] = (byte)((totalLength >> 16) & 0xff);
            buffer[index++] = (byte)((totalLength >> 8) & 0xff);
            buffer[index++] = (byte)(totalLength & 0xff);

            // The offset follows in the same 8-byte big-endian form; e.g. 65536 becomes 00 00 00
            // 00 00 01 00 00.
            buffer[index++] = (byte)((location >> 56) & 0xff);
            buffer[index++] = (byte)((location >> 48) & 0xff);
            buffer[index++] = (byte)((location >> 40) & 0xff);
            buffer[index++] = (byte)((location >> 32) & 0xff);
            buffer[index++] = (byte)((location >> 24) & 0xff);
            buffer[index++] = (byte)((location >> 16) & 0xff);
            buffer[index++] = (byte)((location >> 8) & 0xff);
            buffer[index++] = (byte)(location & 0xff);
            Buffer.BlockCopy(content, 0, buffer, index, content.Length);
            return buffer;
        }

        public void Unpack(byte[] buffer)
        {
            // Starts after the version and type bytes.
            int index = 2;
            int length = buffer.Length;
            byte b0 = buffer[index++];
            byte b1 = buffer[index++];
            int nameLength = (b0 << 8) + b1;
            byte[] bName = new byte[nameLength];
            Buffer.BlockCopy(buffer, index, bName, 0, nameLength);   
            var filename = Encoding.UTF8.GetString(bName);
            fileName = filename.Replace("/", @"\");
            index += nameLength;
            //总长度
            totalLength = 0;
            // Big-endian decode of the total length, one byte per shift; the offset below is
            // decoded the same way with explicit shifts.
            for (int i = 0; i < 8; i++)
            {
                totalLength = (totalLength << 8) + buffer[index++];
            }
            byte b2 = buffer[index++];
            byte b3 = buffer[index++];
            byte b4 = buffer[index++];
            byte b5 = buffer[index++];
            byte b6 = buffer[index++];
            byte b7 = buffer[index++];
            byte b8 = buffer[index++];
            byte b9 = buffer[index++];
            location = ((long)b2 << 56) + ((long)b3 << 48) + ((long)b4 << 40) + ((long)b5 << 32) + ((long)b6 << 24) + ((long)b7 << 16) + ((long)b8 << 8) + b9;
            // Everything after the 4 leading bytes, the name and the 16 bytes of lengths is
            // content, so its size is implied by the buffer length.
            int contentLength = length - index;
            content = new byte[contentLength];
            Buffer.BlockCopy(buffer, index, content, 0, contentLength);
        }
    }

    class DirPacket : Packer
    {
        //dir name
        public String dirName;

        public byte[] Pack()
        {
            var name = dirName.Replace(@"\", "/");
            byte[] filename = Encoding.UTF8.GetBytes(name);
            // Header plus UTF-8 name with no length field; the receiver takes the rest of the
            // buffer as the name.
            byte[] buffer = new byte[filename.Length + 2];
            buffer[0] = PacketCMD.PACKET_VERSION;          //version
            buffer[1] = PacketCMD.DIRECTORT;          //type
            Buffer.BlockCopy(filename, 0, buffer, 2, filename.Length);
            return buffer;
        }

        public void Unpack(byte[] buffer)
        {
            int length = buffer.Length;
            // Expects at least the two header bytes; a two-byte buffer yields an empty name.
            byte[] filename = new byte[length - 2];
            Buffer.BlockCopy(buffer, 2, filename, 0, length - 2);
            String name = Encoding.UTF8.GetString(filename);
            dirName = name.Replace("/", @"\");
        }
    }

    class PasteboardPacket : Packer
    {
        public String text;

        public byte[] Pack()
        {
            byte[] buf = Encoding.UTF8.GetBytes(text);
            byte[] buffer = new byte[buf.Length + 2];
            buffer[0] = PacketCMD.PACKET_VERSION;          //version
            buffer[1] = PacketCMD.PASTEBOARD;    //type
            Buffer.BlockCopy(buf, 0, buffer, 2, buf.Length);
            return buffer;
        }

        public void Unpack(byte[] buffer)
        {
            int length = buffer.Length;
            byte[] buf = new byte[length - 2];
            Buffer.BlockCopy(buffer, 2, buf, 0, length - 2);
            text = Encoding.UTF8.GetString(buf);
        }
    }

    class TaskBeginPacket : Packer
    {
        public byte[] Pack()
        {
            // Header-only packet with no payload.
            byte[] buffer = new byte[2];
            buffer[0] = PacketCMD.PACKET_VERSION;          
            buffer[1] = PacketCMD.TASKBEGAIN;
            return buffer;
        }

        /// <summary>
        /// Nothing to read beyond the header.
        /// </summary>
        public void Unpack(byte[] buffer) { }
    }

    class TaskEndPacket : Packer
    {
        public byte[] Pack()
        {
            byte[] buffer = new byte[2];
            buffer[0] = PacketCMD.PACKET_VERSION;
            buffer[1] = PacketCMD.TASKEND;
            return buffer;
        }

        public void Unpack(byte[] buffer) { }
    }

    class MSGFilePacket : Packer
    {
        public String filePath;

        public byte[] Pack()
        {
            // Unlike FilePacket, the path is sent as is, without separator conversion.
            byte[] buf = Encoding.UTF8.GetBytes(filePath);
            byte[] buffer = new byte[buf.Length + 2];
            buffer[0] = PacketCMD.MSG_VERSION;          //version
            buffer[1] = PacketCMD.MSG_FILE;    //type
            Buffer.BlockCopy(buf, 0, buffer, 2, buf.Length);
            return buffer;
        }

        public void Unpack(byte[] buffer)
        {
            int length = buffer.Length;
            byte[] buf = new byte[length - 2];
            Buffer.BlockCopy(buffer, 2, buf, 0, length - 2);
            filePath = Encoding.UTF8.GetString(buf);
        }
    }

    class MSGTextPacket : Packer
    {
        public String text;

        public byte[] Pack()
        {
            byte[] buf = Encoding.UTF8.GetBytes(text);
            byte[] buffer = new byte[buf.Length + 2];
            buffer[0] = PacketCMD.MSG_VERSION;          //version
            buffer[1] = PacketCMD.MSG_TEXT;    //type
            Buffer.BlockCopy(buf, 0, buffer, 2, buf.Length);
            return buffer;
        }

        public void Unpack(byte[] buffer)
        {
            int length = buffer.Length;
            byte[] buf = new byte[length - 2];
            Buffer.BlockCopy(buffer, 2, buf, 0, length - 2);
            text = Encoding.UTF8.GetString(buf);
        }
    }
}
