/*
 * Lists inventory and mixing transaction kinds, serialized to XML by number through XmlEnum
 * strings that equal each member's value.
 */
using System;
using System.Xml.Serialization;

namespace Dranovex.Models.FeedWatch
{
    [Serializable]
    public enum TransactionType
    {
        /// <summary>
        /// Unknown is -1, so the implicit members after it start at 0: PenCountChange is 0 and
        /// DeliveryPending is 14.
        /// </summary>
        [XmlEnum("-1")]
        Unknown = -1,

        [XmlEnum("0")]
        PenCountChange,

        [XmlEnum("1")]
        PenDrop,

        [XmlEnum("2")]
        InboundInventory,

        [XmlEnum("3")]
        OutboundInventory,

        [XmlEnum("4")]
        LocationTransfer,

        [XmlEnum("5")]
        Adjustment,

        [XmlEnum("6")]
        PenPickup,

        [XmlEnum("7")]
        Delay,

        [XmlEnum("8")]
        MixIngredient,

        [XmlEnum("9")]
        MixToLoad,

        [XmlEnum("10")]
        LocationTransferIn,

        [XmlEnum("11")]
        LocationTransferOut,

        [XmlEnum("12")]
        DeliveryAdjustment,

        [XmlEnum("13")]
        DeliveryVoid,

        [XmlEnum("14")]
        DeliveryPending,

        /// <summary>
        /// From here values are explicit and sparse; the XmlEnum strings are hard-coded, so a
        /// changed value must change its string too.
        /// </summary>
        [XmlEnum("24")]
        SalePending = 24,

        [XmlEnum("100")]
        InventoryShrink = 100,

        [XmlEnum("110")]
        PhysicalInventory = 110,

        [XmlEnum("120")]
        Void = 120,

        [XmlEnum("201")]
        Ignore = 201,
    }

}
