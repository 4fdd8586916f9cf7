using System.ComponentModel.DataAnnotations;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops
{
    /// <summary>
    /// Input for creating a company. Required on an enum property CompanyType never fails, since
    /// the default value already counts as present.
    /// </summary>
    public class CompanyCreateDto
    {
        #region Properties

        /// <summary>
        /// Friendly company name.
        /// Must be unique.
        /// </summary>
        [Required]
        public string Name { get; set; }

        /// <summary>
        /// The type of company.
        /// </summary>
        [Required]
        public CompanyType CompanyType { get; set; }

        /// <summary>
        /// The address of this company.
        /// </summary>
        [Required]
        public AddressDto Address { get; set; }
        #endregion
    }
}
