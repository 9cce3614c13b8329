// Reads the first file part of a multipart/form-data body, as WebClient.UploadFile sends it.
using System.Text;

namespace StandInServer
{
    public static class Multipart
    {
        public static byte[] FirstFile(byte[] baBody, string strContentType)
        {
            int nAt = strContentType.IndexOf("boundary=", StringComparison.OrdinalIgnoreCase);
            if (nAt < 0) return baBody;
            byte[] baBoundary = Encoding.ASCII.GetBytes("--" + strContentType.Substring(nAt + 9).Trim('"'));
            int nStart = IndexOf(baBody, baBoundary, 0);
            if (nStart < 0) return null;
            int nData = IndexOf(baBody, Encoding.ASCII.GetBytes("\r\n\r\n"), nStart);
            if (nData < 0) return null;
            nData += 4;
            int nEnd = IndexOf(baBody, Encoding.ASCII.GetBytes("\r\n").Concat(baBoundary).ToArray(), nData);
            return nEnd < 0 ? null : baBody.Skip(nData).Take(nEnd - nData).ToArray();
        }

        private static int IndexOf(byte[] baData, byte[] baFind, int nFrom)
        {
            for (int i = nFrom; i <= baData.Length - baFind.Length; i++)
            {
                int j = 0;
                while (j < baFind.Length && baData[i + j] == baFind[j]) j++;
                if (j == baFind.Length) return i;
            }
            return -1;
        }
    }
}
