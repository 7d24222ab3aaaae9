/*
 * The binary format behind every message and every saved file. Written from the start with the
 * Write methods and read back from the start, in the same order, with the Read methods; Data is
 * exactly the bytes written. Numbers are little-endian (int 4 bytes, long 8, short 2, char 2,
 * bool 1, float 4, DateTime 8 as ToBinary). A string, byte[], list, array or dictionary starts
 * with its length or count as an int, -1 for null; strings are UTF-8. So a message header of
 * MsgName, MsgID and a null Error is 4 + 8 + 4 = Msg.HeaderLength bytes. The Write(T)/Read(out T)
 * overloads write the same bytes as the typed methods of the same type.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Text;

namespace MelleLin.Data
{
    public class NetworkPackage
    {
        private static readonly byte[] s_key = Encoding.ASCII.GetBytes("MelleLin.NetworkPackage");

        private List<byte> _data = new List<byte>();
        private int _readPos = 0;

        public NetworkPackage()
        {
        }

        public NetworkPackage(byte[] data)
        {
            _data.AddRange(data);
        }

        public byte[] Data
        {
            get { return _data.ToArray(); }
        }

        #region Encrypt
        /// <summary>
        /// Scrambles the bytes in place; Decrypt turns them back.
        /// </summary>
        public void Encrypt()
        {
            for (int i = 0; i < _data.Count; i++)
                _data[i] = (byte)(_data[i] + s_key[i % s_key.Length] + i);
        }

        public void Decrypt()
        {
            for (int i = 0; i < _data.Count; i++)
                _data[i] = (byte)(_data[i] - s_key[i % s_key.Length] - i);
        }
        #endregion

        #region Raw bytes
        private void WriteRaw(byte[] bytes)
        {
            _data.AddRange(bytes);
        }

        private byte[] ReadRaw(int count)
        {
            if (count < 0 || _readPos + count > _data.Count)
                throw new EndOfStreamException("NetworkPackage: no more data to read");
            byte[] ret = _data.GetRange(_readPos, count).ToArray();
            _readPos += count;
            return ret;
        }
        #endregion

        #region Simple types
        public void WriteInt(int value) { WriteRaw(BitConverter.GetBytes(value)); }
        public int ReadInt() { return BitConverter.ToInt32(ReadRaw(4), 0); }

        public void WriteLong(long value) { WriteRaw(BitConverter.GetBytes(value)); }
        public long ReadLong() { return BitConverter.ToInt64(ReadRaw(8), 0); }

        public void WriteShort(short value) { WriteRaw(BitConverter.GetBytes(value)); }
        public short ReadShort() { return BitConverter.ToInt16(ReadRaw(2), 0); }

        public void WriteChar(char value) { WriteRaw(BitConverter.GetBytes(value)); }
        public char ReadChar() { return BitConverter.ToChar(ReadRaw(2), 0); }

        public void WriteBool(bool value) { WriteRaw(BitConverter.GetBytes(value)); }
        public bool ReadBool() { return BitConverter.ToBoolean(ReadRaw(1), 0); }

        public void WriteFloat(float value) { WriteRaw(BitConverter.GetBytes(value)); }
        public float ReadFloat() { return BitConverter.ToSingle(ReadRaw(4), 0); }

        public void WriteDateTime(DateTime value) { WriteLong(value.ToBinary()); }
        public DateTime ReadDateTime() { return DateTime.FromBinary(ReadLong()); }

        public void WriteString(string value)
        {
            WriteBytes(value == null ? null : Encoding.UTF8.GetBytes(value));
        }
        public string ReadString()
        {
            byte[] bytes = ReadBytes();
            return bytes == null ? null : Encoding.UTF8.GetString(bytes);
        }

        public void WriteBytes(byte[] value)
        {
            if (value == null)
            {
                WriteInt(-1);
                return;
            }
            WriteInt(value.Length);
            WriteRaw(value);
        }
        public byte[] ReadBytes()
        {
            int length = ReadInt();
            return length < 0 ? null : ReadRaw(length);
        }
        #endregion

        #region Lists and dictionaries
        public void WriteLongArray(long[] value)
        {
            WriteLongList(value == null ? null : new List<long>(value));
        }
        public long[] ReadLongArray()
        {
            List<long> list = ReadLongList();
            return list == null ? null : list.ToArray();
        }

        public void WriteLongList(List<long> value)
        {
            WriteInt(value == null ? -1 : value.Count);
            if (value != null)
                foreach (long item in value)
                    WriteLong(item);
        }
        public List<long> ReadLongList()
        {
            int count = ReadInt();
            if (count < 0)
                return null;
            List<long> ret = new List<long>(count);
            for (int i = 0; i < count; i++)
                ret.Add(ReadLong());
            return ret;
        }

        public void WriteStringList(List<string> value)
        {
            WriteInt(value == null ? -1 : value.Count);
            if (value != null)
                foreach (string item in value)
                    WriteString(item);
        }
        public List<string> ReadStringList()
        {
            int count = ReadInt();
            if (count < 0)
                return null;
            List<string> ret = new List<string>(count);
            for (int i = 0; i < count; i++)
                ret.Add(ReadString());
            return ret;
        }

        public void WriteIPEndPoint(IPEndPoint value)
        {
            WriteBytes(value == null ? null : value.Address.GetAddressBytes());
            if (value != null)
                WriteInt(value.Port);
        }
        public IPEndPoint ReadIPEndPoint()
        {
            byte[] address = ReadBytes();
            return address == null ? null : new IPEndPoint(new IPAddress(address), ReadInt());
        }

        public void WriteIPEndPointList(List<IPEndPoint> value)
        {
            WriteInt(value == null ? -1 : value.Count);
            if (value != null)
                foreach (IPEndPoint item in value)
                    WriteIPEndPoint(item);
        }
        public List<IPEndPoint> ReadIPEndPointList()
        {
            int count = ReadInt();
            if (count < 0)
                return null;
            List<IPEndPoint> ret = new List<IPEndPoint>(count);
            for (int i = 0; i < count; i++)
                ret.Add(ReadIPEndPoint());
            return ret;
        }

        public void WriteString2StringDictionary(Dictionary<string, string> value)
        {
            WriteInt(value == null ? -1 : value.Count);
            if (value != null)
                foreach (KeyValuePair<string, string> pair in value)
                {
                    WriteString(pair.Key);
                    WriteString(pair.Value);
                }
        }
        public Dictionary<string, string> ReadString2StringDictionary()
        {
            int count = ReadInt();
            if (count < 0)
                return null;
            Dictionary<string, string> ret = new Dictionary<string, string>(count);
            for (int i = 0; i < count; i++)
            {
                string key = ReadString();
                ret[key] = ReadString();
            }
            return ret;
        }

        public void WriteLong2IntDictionary(Dictionary<long, int> value)
        {
            WriteInt(value == null ? -1 : value.Count);
            if (value != null)
                foreach (KeyValuePair<long, int> pair in value)
                {
                    WriteLong(pair.Key);
                    WriteInt(pair.Value);
                }
        }
        public Dictionary<long, int> ReadLong2IntDictionary()
        {
            int count = ReadInt();
            if (count < 0)
                return null;
            Dictionary<long, int> ret = new Dictionary<long, int>(count);
            for (int i = 0; i < count; i++)
            {
                long key = ReadLong();
                ret[key] = ReadInt();
            }
            return ret;
        }
        #endregion

        #region Drawing
        public void WriteColor(Color value) { WriteInt(value.ToArgb()); }
        public Color ReadColor() { return Color.FromArgb(ReadInt()); }

        public void WriteFont(Font value)
        {
            WriteString(value == null ? null : value.FontFamily.Name);
            if (value != null)
            {
                WriteFloat(value.Size);
                WriteInt((int)value.Style);
                WriteInt((int)value.Unit);
            }
        }
        public Font ReadFont()
        {
            string family = ReadString();
            if (family == null)
                return null;
            float size = ReadFloat();
            FontStyle style = (FontStyle)ReadInt();
            return new Font(family, size, style, (GraphicsUnit)ReadInt());
        }

        /// <summary>
        /// PNG bytes of the image (JPEG if asked), null for no image.
        /// </summary>
        private static byte[] ImageToBytes(Image img, bool jpeg)
        {
            if (img == null)
                return null;
            using (MemoryStream ms = new MemoryStream())
            {
                img.Save(ms, jpeg ? ImageFormat.Jpeg : ImageFormat.Png);
                return ms.ToArray();
            }
        }

        private static Image BytesToImage(byte[] bytes)
        {
            return bytes == null ? null : Image.FromStream(new MemoryStream(bytes));
        }

        public void WriteImage(Image value) { WriteBytes(ImageToBytes(value, false)); }
        public Image ReadImage() { return BytesToImage(ReadBytes()); }

        /// <summary>
        /// Images with their positions in a text; jpeg stores them smaller but lossy.
        /// </summary>
        public void WriteImage2IntDictionay(Dictionary<Image, int> value, bool jpeg)
        {
            WriteInt(value == null ? -1 : value.Count);
            if (value != null)
                foreach (KeyValuePair<Image, int> pair in value)
                {
                    WriteBytes(ImageToBytes(pair.Key, jpeg));
                    WriteInt(pair.Value);
                }
        }
        public Dictionary<Image, int> ReadImage2IntDictionay()
        {
            int count = ReadInt();
            if (count < 0)
                return null;
            Dictionary<Image, int> ret = new Dictionary<Image, int>(count);
            for (int i = 0; i < count; i++)
            {
                Image img = ReadImage();
                ret[img] = ReadInt();
            }
            return ret;
        }
        #endregion

        #region Write(T) / Read(out T)
        public void Write(long value) { WriteLong(value); }
        public void Write(string value) { WriteString(value); }
        public void Write(int value) { WriteInt(value); }
        public void Write(char value) { WriteChar(value); }
        public void Write(bool value) { WriteBool(value); }
        public void Write(DateTime value) { WriteDateTime(value); }
        public void Write(IPEndPoint value) { WriteIPEndPoint(value); }
        public void Write(List<long> value) { WriteLongList(value); }
        public void Write(List<string> value) { WriteStringList(value); }
        public void Write(Dictionary<long, int> value) { WriteLong2IntDictionary(value); }
        public void Write(NetworkPackage value) { WriteBytes(value == null ? null : value.Data); }

        public void Read(out long value) { value = ReadLong(); }
        public void Read(out string value) { value = ReadString(); }
        public void Read(out int value) { value = ReadInt(); }
        public void Read(out char value) { value = ReadChar(); }
        public void Read(out bool value) { value = ReadBool(); }
        public void Read(out DateTime value) { value = ReadDateTime(); }
        public void Read(out IPEndPoint value) { value = ReadIPEndPoint(); }
        public void Read(out List<long> value) { value = ReadLongList(); }
        public void Read(out List<string> value) { value = ReadStringList(); }
        public void Read(out Dictionary<long, int> value) { value = ReadLong2IntDictionary(); }
        public void Read(out NetworkPackage value)
        {
            byte[] bytes = ReadBytes();
            value = bytes == null ? null : new NetworkPackage(bytes);
        }
        #endregion
    }
}
