/*
 * Carries a full postal address with contact details for create and update requests, checked by
 * data-annotation attributes: City, StateProvince, Country and PostalCode are required, while
 * PhoneNumber and Email have format checks but no Required attribute.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Dranovex.Api.Shared.Validation;
using Dranovex.Models.Interfaces;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class AddressDto : ICreateableEntity, IUpdateableEntity
    {
        #region Properties
        public string Address1 { get; set; }

        public string Address2 { get; set; }

        [Required]
        public string City { get; set; }

        [Required]
        public string StateProvince { get; set; }

        [Required]
        public string Country { get; set; }

        public string CountryCode { get; set; }

        [Required]
        public string PostalCode { get; set; }

        /// <summary>
        /// Coordinates are nullable, so an address without a geocode stays null rather than reading
        /// as 0,0.
        /// </summary>
        public decimal? Latitude { get; set; }

        public decimal? Longitude { get; set; }

        [PhoneNumber]
        public string PhoneNumber { get; set; }

        [EmailAddress]
        public string Email { get; set; }

        public string Url { get; set; }

        public DateTimeOffset CreatedAt { get; set; }

        public DateTimeOffset? UpdatedAt { get; set; }
        #endregion
    }
}
