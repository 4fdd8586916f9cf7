/*
 * Wraps a stream's bytes in an HTTP ByteArrayContent body and returns null for a null stream.
 */
using System.IO;
using System.Net.Http;

namespace Dranovex.Api.Shared.Extensions {
    public static class StreamExtensions {
        public static ByteArrayContent GetBytes(this Stream stream) {
            if (stream == null) return null;

            byte[] bytes;
            if (stream is MemoryStream) {
                // ToArray copies the whole buffer regardless of the stream's current Position.
                bytes = (stream as MemoryStream).ToArray();
            } else if (stream is Stream) {
                // Other streams are read from the current Position for up to Length bytes, so a
                // stream that has already been partly read yields fewer bytes.
                bytes = new BinaryReader(stream).ReadBytes((int)stream.Length);
            } else {
                return null;
            }

            return new ByteArrayContent(bytes);
        }
    }
}
