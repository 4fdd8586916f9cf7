/*
 * Describes a vendor as snake_case JSON with address, phone, web and contact fields, an optional
 * PassportVendorId, its locations and a deletion flag. Snake case splits at capitals, so EMail
 * becomes e_mail while ContactEmail becomes contact_email. Digits stay attached, so Address1
 * becomes address1.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Dranovex.Api.Shared.Models.FeedWatch
{
    [JsonObject(NamingStrategyType = typeof(SnakeCaseNamingStrategy))]
    public class VendorDto
    {
        public Guid Guid { get; set; }

        public string Name { get; set; }

        public string Address1 { get; set; }

        public string Address2 { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string PostalCode { get; set; }

        public string Country { get; set; }

        public string Phone { get; set; }

        public string EMail { get; set; }

        public string WebAddress { get; set; }

        public string ContactName { get; set; }

        public string ContactPhone { get; set; }

        public string ContactCell { get; set; }

        public string ContactEmail { get; set; }

        public int? PassportVendorId { get; set; }

        public IList<LocationDto> Locations { get; set; }

        public bool IsDeleted { get; set; }
    }
}
