/*
 * Kinds of herd change: record and worklist actions at 0 to 17, settings edits from 100, and a
 * lactation rollback at 1000.
 */
namespace Dranovex.Models.Herd
{
    public enum HerdChangeType
    {
        /// <summary>
        /// Undefined is 0 and SetItems through PregnancyWorklist follow implicitly, so inserting a
        /// member here shifts every later value up to 17.
        /// </summary>
        Undefined = 0,
		SetItems,
		AddEvent,
		VetList,
		TransferEmbryo,
		FreshEvent,
		AddAnimal,
		HospitalList,
		DeleteAnimal,
		DeleteEvent,
		UndeleteAnimal,
		UpdateEvent,
		ReproductionData,
		Wellness,
		BreedingWorklist,
		TreatmentWorklist,
		HealthWorklist,
		PregnancyWorklist,

		#region Settings

		/// <summary>
		/// Each settings block takes a multiple of ten, then Insert, Update and Delete at +0, +1
		/// and +2; OverheadItemDelete is 180 + 2 = 182.
		/// </summary>
		BreedingCodeDefinitionInsert = 100,
		BreedingCodeDefinitionUpdate,
		BreedingCodeDefinitionDelete,

		CommandDefinitionInsert = 110,
		CommandDefinitionUpdate,
		CommandDefinitionDelete,

		DisposalCodeDefinitionInsert = 120,
		DisposalCodeDefinitionUpdate,
		DisposalCodeDefinitionDelete,

		EventCodeDefinitionInsert = 130,
		EventCodeDefinitionUpdate,
		EventCodeDefinitionDelete,

		CowItemDefinitionInsert = 140,
		CowItemDefinitionUpdate,
		CowItemDefinitionDelete,

		ProtocolDefinitionInsert = 150,
		ProtocolDefinitionUpdate,
		/// <summary>
		/// Reorder is set to 153, so 152 has no name.
		/// </summary>
		ProtocolDefinitionReorder = 153,

		ReproductionCodeDefinitionUpdate = 161,

		VetCodeDefinitionInsert = 170,
		VetCodeDefinitionUpdate,
		VetCodeDefinitionDelete,

		OverheadItemInsert = 180,
		OverheadItemUpdate,
		OverheadItemDelete,

		FreshConfigurationUpdate = 191,

		PenInsert = 300,
		PenUpdate,
		PenDelete,

		DairySireInsert = 310,
		DairySireUpdate,
		DairySireDelete,

		DairyTechnicianInsert = 320,
		DairyTechnicianUpdate,
		DairyTechnicianDelete,

		SourceFarmInsert = 330,
		SourceFarmUpdate,
		SourceFarmDelete,

		EventTeamInsert = 340,
		EventTeamUpdate,
		EventTeamDelete,

		RollbackLactation = 1000

		#endregion
	}
}
