/*
 * Message data announcing a new feature, with its content text, a help link and an ordered list of
 * tour steps.
 */
using System.Collections.Generic;
namespace Dranovex.Models.Ops
{
    public class NewFeatureMessage : IMessageData
    {
        public string Content { get; set; }

        public string FeatureName { get; set; }

        public string HelpUrl { get; set; }

        public IList<TourStep> Steps { get; set; }
    }
}
