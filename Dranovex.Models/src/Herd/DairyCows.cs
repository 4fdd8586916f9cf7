using System.Collections.Generic;
using Dranovex.Models.Ops;
using Dranovex.Models.Herd.DataEntry;

namespace Dranovex.Models.Herd
{
    /// <summary>
    /// Defines a Dairy Cow identity search
    /// This search is used to find a Cow/Heifer by number, name, control number or ID
    /// </summary>
    public class DairyCowIdentitySearch : DairyCowSearch
    {
        public AnimalType? AnimalType { get; set; }
    }

    /// <summary>
    /// An index for locating dairy cows.
    /// </summary>
    public class DairyCowIndexElement
    {
        /// <summary>
        /// The identifying id and cow number are fixed at construction; the other fields can be set
        /// later.
        /// </summary>
        public DairyCowIndexElement(ulong dairyCowId, int cowNumber)
        {
            DairyCowId = dairyCowId;
            CowNumber = cowNumber;
        }

        public ulong DairyCowId { get; }
        public int CowNumber { get; }

        public byte CurrentLactation { get; set; }

        public ReproductionCode ReproductionCode { get; set; }

        public DairyCowHerdStatus HerdStatus { get; set; }

        public AnimalType AnimalType { get; set; }

        public string CowName { get; set; }

        public ulong? SourceFarmId { get; set; }

        #region Dot Id Properties

        public string DisplayCowNumber { get; set; }
        public int? ControlNumber { get; set; }
        public string VisibleId { get; set; }
        public string IsoId { get; set; }
        public string ElectronicId { get; set; }

        #endregion
    }

    public static class DairyCowIdentityPropertyExtensions
    {
        /// <summary>
        /// CowNumber and any unlisted property both resolve to the ID item.
        /// </summary>
        public static StandardItemNumber GetStandardItemNumber(this DairyCowIdentityProperty identityProperty)
        {
            switch (identityProperty)
            {
                case DairyCowIdentityProperty.ControlNumber:
                    return StandardItemNumber.CNTL;
                case DairyCowIdentityProperty.ElectronicId:
                    return StandardItemNumber.EID;
                case DairyCowIdentityProperty.IsoId:
                    return StandardItemNumber.REG;
                case DairyCowIdentityProperty.CowName:
                    return StandardItemNumber.BNAME;
                case DairyCowIdentityProperty.VisibleId:
                    return StandardItemNumber.VISID;
                case DairyCowIdentityProperty.CowNumber:
                default:
                    return StandardItemNumber.ID;
            }
        }
    }

    /// <summary>
    /// Defines a search by Dairy Cow Id/Number/Control Number/Iso ID/Electronic Id/Name
    /// </summary>
    public class DairyCowSearch
    {
        public ulong DairyId { get; set; }

        public string Term { get; set; }

        /// <summary>
        /// When null, the term may be matched against more than one identity property, subject to
        /// DotIdSettings.
        /// </summary>
        public DairyCowIdentityProperty? Property { get; set; }

        public IList<DairyCowHerdStatus> Statuses { get; set; }

        /// <summary>
        /// If this value is set to none NULL value, the search method should give us rules how to work with search if 
        /// multiple properties are filled in.
        /// If null value - check all available properties in this search object.
        /// </summary>
        public IDotIdSettings DotIdSettings { get; set; }

        /// <summary>
        /// If true, deleted cows should be included, too
        /// </summary>
        public bool IncludeDeleted { get; set; }

        /// <summary>
        /// If DotIdSettings is null ... and SearchType value is set... 
        /// The value defines what type of algorithm percent or checksum of key attributes will be used
        /// in the dairy cow search expressions or command.
        /// </summary>
        public SearchType? SearchType { get; set; }
    }

    public class Dam
    {
        public Dam()
        { }

        /// <summary>
        /// A dam is identified by the cow id together with the lactation in which the calf was
        /// born.
        /// </summary>
        public Dam(ulong dairyCowId, byte lactation)
        {
            DairyCowId = dairyCowId;
            Lactation = lactation;
        }

        public ulong DairyCowId { get; set; }

        public byte Lactation { get; set; }
    }

    public class DamSearch
    {
        public DamSearch()
        { }

        public DamSearch(int number, string name, string isoId)
        {
            Number = number;
            Name = name;
            IsoId = isoId;
        }

        public int Number { get; set; }

        public string Name { get; set; }

        public string IsoId { get; set; }
    }
}
