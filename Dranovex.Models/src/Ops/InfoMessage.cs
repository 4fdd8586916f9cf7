/*
 * A message payload carrying text content and a URL, usable wherever IMessageData is expected.
 */
namespace Dranovex.Models.Ops
{
    public class InfoMessage: IMessageData
    {
        public string Content { get; set; }
        public string Url { get; set; }
    }
}
