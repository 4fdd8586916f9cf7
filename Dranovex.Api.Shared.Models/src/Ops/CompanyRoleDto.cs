/*
 * Carries a company role between API and clients: its id, creation and update times, company
 * access level, name, description and enabled flag. Validation requires the Id and a Name.
 */
using System;
using Dranovex.Models.Interfaces;
using Dranovex.Models.Ops;
using System.ComponentModel.DataAnnotations;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class CompanyRoleDto : IEntity, ICreateableEntity, IUpdateableEntity, IEnableableEntity
    {
        [Required]
        public ulong Id { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        public DateTimeOffset? UpdatedAt { get; set; }
        public CompanyAccessLevel CompanyAccessLevel { get; set; }
        /// <summary>
        /// Fails on null, empty or whitespace-only names; AllowEmptyStrings = false is also the
        /// attribute's default.
        /// </summary>
        [Required(AllowEmptyStrings = false)]
        public string Name { get; set; }
        public bool IsEnabled { get; set; }
        public string Description { get; set; }
    }
}
