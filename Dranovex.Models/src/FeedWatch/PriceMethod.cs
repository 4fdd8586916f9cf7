/*
 * Lists price bases, serialized to XML as digit strings rather than member names.
 */
using System;
using System.Xml.Serialization;

namespace Dranovex.Models.FeedWatch
{
    [Serializable]
    public enum PriceMethod
    {
        /// <summary>
        /// Each string matches the implicit value, so reordering members would split a number from
        /// its XML text.
        /// </summary>
        [XmlEnum("0")]
        None,

        [XmlEnum("1")]
        PerAsFedImperialTon,

        [XmlEnum("2")]
        PerAsFedUnit,

        [XmlEnum("3")]
        PerAsFedMetricTon,

        [XmlEnum("4")]
        PerDryMatterUnit,

        [XmlEnum("5")]
        PerDryMatterImperialTon,

        [XmlEnum("6")]
        PerDryMatterMetricTon,

        [XmlEnum("7")]
        PerHundredweight,

        [XmlEnum("8")]
        PerHead,
    }
}
