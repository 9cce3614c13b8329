// Files of the stand-in server made on the fly: a blank picture, a short silent WAV, and timed
// drc lyrics built from a poem's text in the format ctlSongText.Init reads.
using System.IO.Compression;
using System.Text;

namespace StandInServer
{
    public static class Media
    {
        public static byte[] Png()
        {
            const int nSize = 64;
            var oRaw = new MemoryStream();
            for (int y = 0; y < nSize; y++)
            {
                oRaw.WriteByte(0);
                for (int x = 0; x < nSize; x++) oRaw.Write(new byte[] { 0xF0, 0xE6, 0xD2, 0xFF });
            }
            var oZip = new MemoryStream();
            using (var oZlib = new ZLibStream(oZip, CompressionLevel.Optimal, true)) oRaw.WriteTo(oZlib);
            var oPng = new MemoryStream();
            oPng.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
            var oHeader = new MemoryStream();
            WriteBig(oHeader, nSize); WriteBig(oHeader, nSize);
            oHeader.Write(new byte[] { 8, 6, 0, 0, 0 });
            Chunk(oPng, "IHDR", oHeader.ToArray());
            Chunk(oPng, "IDAT", oZip.ToArray());
            Chunk(oPng, "IEND", Array.Empty<byte>());
            return oPng.ToArray();
        }

        private static void Chunk(Stream oOut, string strType, byte[] baData)
        {
            WriteBig(oOut, baData.Length);
            byte[] baType = Encoding.ASCII.GetBytes(strType);
            oOut.Write(baType);
            oOut.Write(baData);
            WriteBig(oOut, (int)Crc(baType.Concat(baData).ToArray()));
        }

        private static uint Crc(byte[] baData)
        {
            uint c = 0xFFFFFFFF;
            foreach (byte b in baData)
            {
                c ^= b;
                for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
            }
            return c ^ 0xFFFFFFFF;
        }

        private static void WriteBig(Stream oOut, int n)
        {
            oOut.Write(new[] { (byte)(n >> 24), (byte)(n >> 16), (byte)(n >> 8), (byte)n });
        }

        /// <summary>PCM 8 kHz mono 16-bit silence of the given length</summary>
        public static byte[] Wav(int nSeconds)
        {
            int nData = 8000 * 2 * nSeconds;
            var oOut = new MemoryStream();
            var oWriter = new BinaryWriter(oOut);
            oWriter.Write(Encoding.ASCII.GetBytes("RIFF")); oWriter.Write(36 + nData);
            oWriter.Write(Encoding.ASCII.GetBytes("WAVEfmt ")); oWriter.Write(16); oWriter.Write((short)1); oWriter.Write((short)1);
            oWriter.Write(8000); oWriter.Write(16000); oWriter.Write((short)2); oWriter.Write((short)16);
            oWriter.Write(Encoding.ASCII.GetBytes("data")); oWriter.Write(nData);
            oWriter.Write(new byte[nData]);
            return oOut.ToArray();
        }

        /// <summary>
        /// One drc line per sentence part (split at the full-width marks): "[mm:ss.ff]&lt;400&gt;字&lt;400&gt;字...".
        /// The first line starts after a 4 s prelude, each character lasts 400 ms and lines follow
        /// one another with a 600 ms pause.
        /// </summary>
        public static string Drc(string strContent)
        {
            var sb = new StringBuilder();
            double dStart = 4000;
            foreach (string strPart in strContent.Split(new[] { '，', '。', '；', '？', '！' }, StringSplitOptions.RemoveEmptyEntries))
            {
                TimeSpan ts = TimeSpan.FromMilliseconds(dStart);
                sb.Append('[').Append(ts.Minutes.ToString("00")).Append(':').Append(ts.Seconds.ToString("00")).Append('.').Append((ts.Milliseconds / 10).ToString("00")).Append(']');
                foreach (char c in strPart) sb.Append("<400>").Append(c);
                sb.Append("\r\n");
                dStart += strPart.Length * 400 + 600;
            }
            return sb.ToString();
        }
    }
}
