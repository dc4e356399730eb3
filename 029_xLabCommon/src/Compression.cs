/*
 * Compresses and decompresses whole byte arrays in memory with raw DEFLATE, without a zlib or gzip
 * header.
 */
using System;
using System.IO;
using System.IO.Compression;

namespace xLab.Common
{
    public static class Compression
    {
        /// <summary>
        /// Null input returns null. Any failure is rethrown as a plain Exception that keeps only
        /// the message.
        /// </summary>
        public static byte[] Compress(byte[] data)
        {
            byte[] returnBytes = null;
            if(data == null)
                return returnBytes;
            try
            {
                using (System.IO.MemoryStream outputStream = new System.IO.MemoryStream())
                {
                    using (System.IO.Compression.DeflateStream compressor = new System.IO.Compression.DeflateStream(outputStream, System.IO.Compression.CompressionMode.Compress))
                    {
                        compressor.Write(data, 0, data.Length);
                    }
                    // ToArray runs after the DeflateStream is disposed, because disposal flushes
                    // the final block. Reading earlier would give truncated output.
                    returnBytes = outputStream.ToArray();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return returnBytes;
        }
        /// <summary>
        /// Expects raw DEFLATE data such as Compress produces. Null or corrupt input surfaces as a
        /// plain Exception.
        /// </summary>
        public static  byte[] Decompress(byte[] data)
        {
            byte[] returnBytes = null;
            try
            {
                using (MemoryStream outputStream = new MemoryStream())
                {
                    using (MemoryStream inputStream = new MemoryStream(data))
                    {
                        using (DeflateStream decompressor = new DeflateStream(inputStream, CompressionMode.Decompress))
                        {
                            decompressor.CopyTo(outputStream);
                        }
                    }
                    returnBytes = outputStream.ToArray();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return returnBytes;
        }
    }
}
