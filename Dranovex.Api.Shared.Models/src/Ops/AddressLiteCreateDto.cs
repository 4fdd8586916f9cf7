/*
 * A lighter address for creation in which only Country is required; the street, city, region,
 * postal code, coordinates and email may all be left empty.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class AddressLiteCreateDto
    {
        #region Properties

        public string Address1 { get; set; }

        public string Address2 { get; set; }

        public string City { get; set; }

        public string StateProvince { get; set; }

        [Required]
        public string Country { get; set; }

        public string PostalCode { get; set; }

        public decimal? Latitude { get; set; }

        public decimal? Longitude { get; set; }

        /// <summary>
        /// A null Email passes, but any value given must match the email-address format.
        /// </summary>
        [EmailAddress]
        public string Email { get; set; }

        public DateTimeOffset CreatedAt { get; set; }

        public DateTimeOffset? UpdatedAt { get; set; }
        #endregion
    }
}
