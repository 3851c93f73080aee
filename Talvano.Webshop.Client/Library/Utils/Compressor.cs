/*
 * Turns a string into GZip-compressed UTF-8 bytes, and turns such bytes back into raw bytes.
 * Decompress returns bytes rather than text, so callers decode the UTF-8 themselves.
 */
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Talvano.Webshop.Client.Library.Utils
{
    static class Compressor
    {
        public static byte[] Compress(string str)
        {
            using (var msi = new MemoryStream(Encoding.UTF8.GetBytes(str)))
            using (var mso = new MemoryStream())
            {
                using (var gs = new GZipStream(mso, CompressionMode.Compress))
                {
                    msi.CopyTo(gs);
                }

                // This runs after the GZip stream is disposed, which flushes its last block into
                // mso; ToArray still works on a disposed MemoryStream.
                return mso.ToArray();
            }
        }

        public static byte[] Decompress(byte[] bytes)
        {
            using (var msi = new MemoryStream(bytes))
            using (var mso = new MemoryStream())
            {
                using (var gs = new GZipStream(msi, CompressionMode.Decompress))
                {
                    gs.CopyTo(mso);
                }

                return mso.ToArray();
            }
        }
    }
}
