using System.ComponentModel.DataAnnotations;
using Dranovex.Models.Herd;
using Dranovex.Models.Ops;
using Dranovex.Models.Parlor;

namespace Dranovex.Api.Shared.Models.Parlor
{
    /// <summary>
    /// The Data transfer object that contains the information that will be used to create or update a parlor.
    /// </summary>
    public class ParlorUpsertDto
    {
        /// <summary>
        /// Id of the zone this parlor is associated with.
        /// </summary>
        [Required]
        public ulong? ZoneId { get; set; }

        /// <summary>
        /// The name of the parlor. Must be unique.
        /// </summary>
        [Required]
        public string ParlorName { get; set; }

        /// <summary>
        /// The type that this parlor is.
        /// </summary>
        public ParlorType ParlorType { get; set; }

        /// <summary>
        /// The type of animals to sync.
        /// </summary>
        public ParlorAnimalsToSync AnimalsToSync { get; set; }
        
        /// <summary>
        /// The parlor identifier that is required when sending milking record with the primary identifier on <see cref="StandardItemNumber"/>
        /// </summary>
        public StandardItemNumber PrimaryIdentificationItemNumber { get; set; }

        /// <summary>
        /// The parlor identifier that is required when sending milking record with the secondary identifier on <see cref="StandardItemNumber"/>
        /// </summary>
        public StandardItemNumber? SecondaryIdentificationItemNumber { get; set; }

        /// <summary>
        /// Stall count of the parlor
        /// </summary>
        [Required]
        public ushort? StallCount { get; set; }

        /// <summary>
        /// Start stall of the parlor. This is extracted from the parlor number for empty start or from the configuration file.
        /// Each parlor number can be mapped as : {Free Stalls}{Start Stall}{End Stall}.
        /// Example: 01110035
        /// <br/>
        /// 01 -> Parlor number <br/>
        /// 11 -> Free Stalls i.e. the stalls that will not be counted towards the total stall count of the pen. <b>Can be 1</b> (1 free stall) or <b>0</b> (no free stalls).<br/>
        /// For example 2 x 5 parlors have 1 free stall per side.<br/>
        /// 003 -> Start Stall <b>index</b> i.e. zero-based index of the first stall in the parlor. Between 000 and 104. (Max is supported 4 x 32)<br/>
        /// 005 -> End Stall <b>index</b> i.e. zero-based index of the last stall in the parlor. Between starting and 104. (Max is supported 4 x 32)
        /// </summary>
        /// <remarks>Not editable by user</remarks>
        public ushort? StartStall { get; set; }

        /// <summary>
        /// End stall of the parlor. This is extracted from the parlor number for empty end or from the configuration file.
        /// Each parlor number can be mapped as : {Free Stalls}{Start Stall}{End Stall}
        /// For example: 01110035
        /// </summary>
        /// <remarks>Not editable by user</remarks>
        public ushort? EndStall { get; set; }

        /// <summary>
        /// The parlor manufacturer.
        /// </summary>
        public ParlorManufacturer ParlorManufacturerId { get; set; }

        /// <summary>
        /// Version provided by the manufacturer.
        /// </summary>
        public string ManufacturerVersion { get; set; }

        /// <summary>
        /// The unit system selected for the parlor.
        /// </summary>
        public MeasurementSystemType UnitSystem { get; set; }

        /// <summary>
        /// Inicates wether the observation about holds should be sent or not
        /// </summary>
        public bool SendHolds { get; set; } = false;

        /// <summary>
        /// Inicates wether the observation about sorts should be sent or not
        /// </summary>
        public bool SendSorts { get; set; } = false;
    }
}
