namespace Dranovex.Api.Shared.Models.Herd
{
	/// <summary>
	/// Define a group of event logins to be displayed for a specific context
	/// </summary>
	public class HospitalListEventCodesDefinitionDto : BaseEventCodesDefinitionDto
	{
	}
}
