// Stand-in for the Unity engine: nothing is rendered, so a screenshot is a blank PNG the size of
// the screen.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public static class ScreenCapture
    {
        public static void CaptureScreenshot(string filename)
        {
            string folder = Path.GetDirectoryName(Path.GetFullPath(filename));
            Directory.CreateDirectory(folder);
            // The file is complete before this call returns, whereas Unity writes it only after
            // the frame has rendered, so it is not there right after the call.
            using (FileStream file = File.Create(filename))
            {
                file.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
                byte[] header = new byte[13];
                WriteInt(header, 0, Screen.width);
                WriteInt(header, 4, Screen.height);
                header[8] = 8;
                header[9] = 2;
                WriteChunk(file, "IHDR", header);
                MemoryStream pixels = new MemoryStream();
                using (ZLibStream z = new ZLibStream(pixels, CompressionLevel.Fastest, true))
                {
                    byte[] row = new byte[1 + Screen.width * 3];
                    for (int y = 0; y < Screen.height; y++) z.Write(row);
                }
                WriteChunk(file, "IDAT", pixels.ToArray());
                WriteChunk(file, "IEND", new byte[0]);
            }
        }

        static void WriteInt(byte[] buffer, int offset, int value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }

        static void WriteChunk(Stream s, string type, byte[] data)
        {
            byte[] head = new byte[8];
            WriteInt(head, 0, data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
            s.Write(head);
            s.Write(data);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= i < 8 ? head[i] : data[i - 8];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            byte[] end = new byte[4];
            WriteInt(end, 0, (int)~crc);
            s.Write(end);
        }
    }
}
