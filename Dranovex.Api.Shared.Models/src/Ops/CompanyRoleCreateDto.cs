using System.ComponentModel.DataAnnotations;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops
{
    /// <summary>
    /// Input for creating a company role. Name must be non-empty, but Required does not reject a
    /// name made only of whitespace.
    /// </summary>
    public class CompanyRoleCreateDto
    {
        #region Properties

        /// <summary>
        /// The access level that this role is associated with.
        /// </summary>
        public CompanyAccessLevel CompanyAccessLevel { get; set; }

        /// <summary>
        /// The friendly name of the role.
        /// </summary>
        [Required(AllowEmptyStrings = false)]
        public string Name { get; set; }

        /// <summary>
        /// The description of this role.
        /// </summary>
        public string Description { get; set; }
        #endregion
    }
}
