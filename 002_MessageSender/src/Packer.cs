/*
 * Defines the binary wire formats sent as single byte arrays: each packet starts with a version
 * byte and a type byte, followed by a body that depends on the type. Each packet class holds its
 * values in public fields. Pack builds a new array from those fields, and Unpack fills them back
 * from a received array, skipping the two header bytes without checking them. Callers must
 * therefore look at byte 1 before choosing which class's Unpack to run. The file and directory
 * packets send paths with forward slashes and turn them back into backslashes; the message packets
 * carry their strings unchanged.
 */
using System;
using System.Text;

namespace MessageSender
{    
    /// <summary>
    /// Type codes placed in byte 1 of a packet.
    /// </summary>
    class PacketCMD
    {
        public const byte PACKET_VERSION = 0;

        /// <summary>
        /// 剪贴板
        /// </summary>
        public const byte PASTEBOARD = 1;
        /// <summary>
        /// 文件
        /// </summary>
        public const byte FILE = 2;
        /// <summary>
        /// 目录
        /// </summary>
        public const byte DIRECTORT = 3;
        /// <summary>
        /// 传输任务启动
        /// </summary>
        public const byte TASKBEGAIN = 4;
        /// <summary>
        /// 传输任务结束
        /// </summary>
        public const byte TASKEND = 5;

        /// <summary>
        /// MSG_FILE and MSG_TEXT reuse the values 1 and 2 already taken by PASTEBOARD and FILE, so
        /// a type byte only has meaning once the receiver knows which of the two code sets the
        /// sender uses.
        /// </summary>
        public const byte MSG_VERSION = 0;
        public const byte MSG_FILE = 1;
        public const byte MSG_TEXT = 2;
    }

    interface Packer
    {
        byte[] Pack();
        void Unpack(byte[] buffer);
    }

    /// <summary>
    /// Layout: version, type, a 2-byte big-endian name length, the UTF-8 name, an 8-byte big-endian
    /// totalLength, an 8-byte big-endian location, then the content up to the end of the array.
    /// </summary>
    class FilePacket : Packer
    {
        // Filename
        public string fileName;
        // Location
        public long location;
        // Length
        public long totalLength;
        // 文件内容
        public byte[] content;

        /// <summary>
        /// The size is 2 header bytes, 2 length bytes, the name, 16 bytes for the two longs and the
        /// content. For the name "a\b.txt" (7 bytes once the slash is turned) and 10 content bytes,
        /// that gives 2+2+7+16+10 = 37.
        /// </summary>
        public byte[] Pack()
        {
            //UTF8 
            string tmp = fileName.Replace("\\", "/");
            byte[] tmpBytes = Encoding.UTF8.GetBytes(tmp);
            int pktLength = 2;
            //文件名的显示长度
            pktLength += 2;
            pktLength += tmpBytes.Length;
            //Location
            pktLength += 8;
            //文件总长度
            pktLength += 8;
            pktLength += content.Length;
            byte[] buffer = new byte[pktLength];

            // index moves past each field as it is written. The name length goes out high byte
            // first in two bytes, so it covers 0 to 65535; a 7-byte name is written as 0x00 0x07.
            int index = 0;
            //包版本
            buffer[index++] = PacketCMD.PACKET_VERSION;
            //包类型
            buffer[index++] = PacketCMD.FILE;

            //文件名长度
            buffer[index++] = (byte)((tmpBytes.Length >> 8) & 0xFF);
            buffer[index++] = (byte)((tmpBytes.Length >> 0) & 0xFF);
            //文件名
            Buffer.BlockCopy(tmpBytes, 0, buffer, index, tmpBytes.Length);
            index += tmpBytes.Length;
            // totalLength is written before location, high byte first. Unpack reads them in the
            // same order, so changing the order on only one side would swap the two values.
            buffer[index++] = (byte)((totalLength >> 56) & 0xFF);
            buffer[index++] = (byte)((totalLength >> 48) & 0xFF);
            buffer[index++] = (byte)((totalLength >> 40) & 0xFF);
            buffer[index++] = (byte)((totalLength >> 32) & 0xFF);
            buffer[index++] = (byte)((totalLength >> 24) & 0xFF);
            buffer[index++] = (byte)((totalLength >> 16) & 0xFF);
            buffer[index++] = (byte)((totalLength >> 8) & 0xFF);
            buffer[index++] = (byte)((totalLength >> 0) & 0xFF);
            buffer[index++] = (byte)((location >> 56) & 0xFF);
            buffer[index++] = (byte)((location >> 48) & 0xFF);
            buffer[index++] = (byte)((location >> 40) & 0xFF);
            buffer[index++] = (byte)((location >> 32) & 0xFF);
            buffer[index++] = (byte)((location >> 24) & 0xFF);
            buffer[index++] = (byte)((location >> 16) & 0xFF);
            buffer[index++] = (byte)((location >> 8) & 0xFF);
            buffer[index++] = (byte)((location >> 0) & 0xFF);

            // Content has no length field of its own; the receiver treats everything after the 20
            // + name-length header bytes as content.
            Buffer.BlockCopy(content, 0, buffer, index, content.Length);
            return buffer;
        }

        public void Unpack(byte[] buffer)
        {
            // Starts at 2 to skip the version and type bytes.
            int index = 2;
            int length = buffer.Length;
            // 得源文件名
            byte hb1 = buffer[index++];
            byte lb1 = buffer[index++];
            // Rebuilds the name length high byte first, matching Pack.
            int tmplength = hb1 << 8 | lb1;
            byte[] tmpBytes = new byte[tmplength];
            Buffer.BlockCopy(buffer, index, tmpBytes, 0, tmplength);

            string tmp = Encoding.UTF8.GetString(tmpBytes);
            fileName = tmp.Replace("/", "\\");
            index += tmplength;

            //totalLength
            totalLength = 0;
            // Each pass shifts the value left by one byte and ORs in the next byte, so the bytes
            // 00 00 00 00 00 00 01 00 give 256.
            for (int i = 0; i < 8; i++)
            {
                totalLength = (totalLength << 8) | buffer[index++];
            }

            //location
            byte b0 = buffer[index++];
            byte b1 = buffer[index++];
            byte b2 = buffer[index++];
            byte b3 = buffer[index++];
            byte b4 = buffer[index++];
            byte b5 = buffer[index++];
            byte b6 = buffer[index++];
            byte b7 = buffer[index++];
            // The same big-endian decode, written out. Adding works like OR here because each byte
            // is widened to a non-negative long and fills its own 8 bits.
            location = (long)(b0) << 56;
            location += (long)(b1) << 48;
            location += (long)(b2) << 40;
            location += (long)(b3) << 32;
            location += (long)(b4) << 24;
            location += (long)(b5) << 16;
            location += (long)(b6) << 8;
            location += b7;

            // Whatever remains after the header is content. A buffer that ends right after
            // location gives an empty array, while a buffer shorter than the header makes the
            // reads above run past its end and throw.
            int contentSize = length - index;
            content = new byte[contentSize];
            Buffer.BlockCopy(buffer, index, content, 0, contentSize);
        }
    }

    /// <summary>
    /// Holds only the directory path: two header bytes and the UTF-8 path, with no length prefix,
    /// so the path runs to the end of the array.
    /// </summary>
    class DirPacket : Packer
    {
        public string dirName;
        public byte[] Pack()
        {
            //UTF8 
            string tmp = dirName.Replace("\\", "/");
            byte[] tmpBytes = Encoding.UTF8.GetBytes(tmp);
            byte[] buffer = new byte[tmpBytes.Length + 2];

            buffer[0] = PacketCMD.PACKET_VERSION;
            //包类型
            buffer[1] = PacketCMD.DIRECTORT;

            Buffer.BlockCopy(tmpBytes, 0, buffer, 2, tmpBytes.Length);
            return buffer;
        }
        public void Unpack(byte[] buffer)
        {
            int length = buffer.Length;
            // A buffer shorter than 2 bytes gives a negative size here and throws.
            byte[] fileNameBytes = new byte[length - 2];
            Buffer.BlockCopy(buffer, 2, fileNameBytes, 0, length - 2);
            string tmp = Encoding.UTF8.GetString(fileNameBytes);
            dirName = tmp.Replace("/", "\\");
        }
    }


    /// <summary>
    /// Clipboard text in the same header-plus-UTF-8 layout as DirPacket, without slash conversion.
    /// </summary>
    class PasteboardPacket : Packer
    {
        public string text;
        public byte[] Pack()
        {
            //UTF8
            byte[] tmpByte = Encoding.UTF8.GetBytes(text);
            byte[] buffer = new byte[tmpByte.Length + 2];
            buffer[0] = PacketCMD.PACKET_VERSION;
            //包类型
            buffer[1] = PacketCMD.PASTEBOARD;
            Buffer.BlockCopy(tmpByte, 0, buffer, 2, tmpByte.Length);
            return buffer;
        }
        public void Unpack(byte[] buffer)
        {
            int length = buffer.Length;
            byte[] tmpBuffer = new byte[length - 2];

            Buffer.BlockCopy(buffer, 2, tmpBuffer, 0, length - 2);
            text = Encoding.UTF8.GetString(tmpBuffer);
        }
    }


    /// <summary>
    /// Carries only the two header bytes, and Unpack reads nothing from the buffer.
    /// </summary>
    class TaskBeginPacket : Packer
    {
        public byte[] Pack()
        {
            byte[] buffer = new byte[2];
            buffer[0] = PacketCMD.PACKET_VERSION;
            //包类型
            buffer[1] = PacketCMD.TASKBEGAIN;
            return buffer;
        }
        public void Unpack(byte[] buffer)
        {
        }
    }


    class TaskEndPacket : Packer
    {
        public byte[] Pack()
        {
            byte[] buffer = new byte[2];
            buffer[0] = PacketCMD.PACKET_VERSION;
            //包类型
            buffer[1] = PacketCMD.TASKEND;
            return buffer;
        }
        public void Unpack(byte[] buffer)
        {
        }
    }

    /// <summary>
    /// Same layout as PasteboardPacket under type MSG_FILE; unlike FilePacket, the path keeps its
    /// separators as given.
    /// </summary>
    class MSGFilePacket : Packer
    {
        public string filePath;

        public byte[] Pack()
        {
            byte[] bytes = Encoding.UTF8.GetBytes(filePath);
            byte[] buffer = new byte[bytes.Length + 2];
            buffer[0] = PacketCMD.PACKET_VERSION;
            //包类型
            buffer[1] = PacketCMD.MSG_FILE;
            Buffer.BlockCopy(bytes, 0, buffer, 2, bytes.Length);

            return buffer;
        }
        public void Unpack(byte[] buffer)
        {

            int length = buffer.Length;
            byte[] bytes = new byte[length - 2];
            Buffer.BlockCopy(buffer, 2, bytes, 0, length - 2);
            filePath = Encoding.UTF8.GetString(bytes);
        }
    }

    /// <summary>
    /// Text message under type MSG_TEXT, in the same layout.
    /// </summary>
    class MSGTextPacket : Packer
    {
        public string text;

        public byte[] Pack()
        {
            //UTF8
            byte[] tmpByte = Encoding.UTF8.GetBytes(text);
            byte[] buffer = new byte[tmpByte.Length + 2];
            buffer[0] = PacketCMD.PACKET_VERSION;
            //包类型
            buffer[1] = PacketCMD.MSG_TEXT;
            Buffer.BlockCopy(tmpByte, 0, buffer, 2, tmpByte.Length);
            return buffer;
        }
        public void Unpack(byte[] buffer)
        {
            int length = buffer.Length;
            byte[] tmpBuffer = new byte[length - 2];

            Buffer.BlockCopy(buffer, 2, tmpBuffer, 0, length - 2);
            text = Encoding.UTF8.GetString(tmpBuffer);
        }
    }
}
