using System.Collections.Generic;
using System.ComponentModel;
using Dranovex.Models.Herd;
using Dranovex.Models.Ops;
using LiteDB;

namespace Dranovex.Mobile.Data.Entities
{
    /// <summary>
    /// A dairy in the user's list, with the user's access to it and its herd package; a new
    /// package is announced to the views that show it.
    /// </summary>
    public class DairySummary : INotifyPropertyChanged
    {
        private FileMetadata _herdPackageMetadata;

        public event PropertyChangedEventHandler PropertyChanged;

        public ulong Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public DairyType Type { get; set; }

        public string TimeZone { get; set; }

        public AddressSummary Address { get; set; }

        public bool IsDiscoverable { get; set; }

        public List<string> HerdCodes { get; set; }

        public RequestStatus AccessStatus { get; set; }

        public FileMetadata HerdPackageMetadata
        {
            get => _herdPackageMetadata;
            set
            {
                _herdPackageMetadata = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(HerdPackageMetadata)));
            }
        }

        public DairyProductType ProductType { get; set; }

        /// <summary>
        /// The data release the summary was last refreshed for.
        /// </summary>
        public string ReleaseVersion { get; set; }

        /// <summary>
        /// GO dairies have their care package built when asked for, not kept ready.
        /// </summary>
        public bool IsOnDemandCP => ProductType.HasFlag(DairyProductType.DCGO);
    }

    /// <summary>
    /// A dairy's public profile.
    /// </summary>
    public class DairyProfile
    {
        /// <summary>
        /// The dairy's id is the profile's key, so a profile is found by its dairy.
        /// </summary>
        [BsonId(false)]
        public ulong DairyId { get; set; }

        public DairyType Type { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string WebsiteUrl { get; set; }

        public string PhoneNumber { get; set; }

        public string ImageUrl { get; set; }

        public string City { get; set; }

        public string StateProvince { get; set; }

        public string Country { get; set; }

        public List<string> HerdCodes { get; set; }

        public bool IsDiscoverable { get; set; }

        public SupportVendorType SupportVendorType { get; set; }
    }
}
