using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Common
{
    /// <summary>
    /// Compresses the save: Compress deflates the bytes and gives them as Base64 text, so that the
    /// result is valid UTF-8; Decompress undoes it.
    /// </summary>
    internal static class ByteCompressor
    {
        internal static byte[] Compress(byte[] a_bytes)
        {
            using (MemoryStream output = new MemoryStream())
            {
                using (DeflateStream deflate = new DeflateStream(output, CompressionLevel.Optimal))
                {
                    deflate.Write(a_bytes, 0, a_bytes.Length);
                }
                return Encoding.ASCII.GetBytes(Convert.ToBase64String(output.ToArray()));
            }
        }

        internal static byte[] Decompress(byte[] a_bytes)
        {
            using (MemoryStream input = new MemoryStream(Convert.FromBase64String(Encoding.ASCII.GetString(a_bytes))))
            using (DeflateStream inflate = new DeflateStream(input, CompressionMode.Decompress))
            using (MemoryStream output = new MemoryStream())
            {
                inflate.CopyTo(output);
                return output.ToArray();
            }
        }
    }
}
