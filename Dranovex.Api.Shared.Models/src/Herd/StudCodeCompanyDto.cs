/*
 * Links a stud code with its sexed and true stud codes and an optional company id and name.
 */
namespace Dranovex.Api.Shared.Models.Herd
{
    public class StudCodeCompanyDto
    {
        public int StudCode { get; set; }
        public int SexedCode { get; set; }
        public int TrueStud { get; set; }
        public ulong? CompanyId { get; set; }
        public string CompanyName { get; set; }
    }
}
