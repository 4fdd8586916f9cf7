/*
 * One step of a feature tour, with its target, title, content text and a URL.
 */
namespace Dranovex.Models.Ops
{
    public class TourStep
    {
        public string Target { get; set; }
        public string Title { get; set; }
        public string Content { get; set; }
        public string Url { get; set; }
    }
}
