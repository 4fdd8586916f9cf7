using System;
using System.ComponentModel.DataAnnotations;
using Dranovex.Models.Interfaces;

namespace Dranovex.Api.Shared.Models.Ops
{
    /// <summary>
    /// Public company record. CreatedAt and UpdatedAt come from the entity interfaces, and
    /// UpdatedAt stays null until the first change.
    /// </summary>
    public class CompanyDto : IEntity, ICreateableEntity, IUpdateableEntity, IDiscoverable
    {
        #region Properties

        /// <summary>
        /// System unique ID of the company.
        /// </summary>
        public ulong Id { get; set; }

        public DateTimeOffset CreatedAt { get; set; }

        /// <summary>
        /// Friendly company name.
        /// Must be unique.
        /// </summary>
        [Required]
        public string Name { get; set; }

        public DateTimeOffset? UpdatedAt { get; set; }

        /// <summary>
        /// Controls whether other users can find this company.
        /// </summary>
        public bool IsDiscoverable { get; set; }
        #endregion
    }
}
