/*
 * Identifier kinds; RegistrationId is 4 though it is declared after ElectronicId at 5.
 */
namespace Dranovex.Models.Herd
{
    public enum CowIdentifier
    {
        Undefined,
        CowNumber,
        ElectronicId = 5,
        RegistrationId = 4
    }
}
