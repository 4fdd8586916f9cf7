/*
 * Holds a stream together with the file name and MIME type that RestClient sends as one multipart
 * form part.
 */
using System.IO;

namespace Dranovex.Api.Client.RestClient
{
    public class UploadFile
    {
        public UploadFile(Stream file, string fileName, string contentType)
        {
            File = file;
            FileName = fileName;
            ContentType = contentType;
        }

        public Stream File { get; }
        
        public string FileName { get; }
        
        public string ContentType { get; }
    }
}
