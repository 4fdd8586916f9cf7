/*
 * Route codes on one line; Undefined is 0 and the rest count up from 1.
 */
namespace Dranovex.Models.Herd
{
    public enum DrugAdministrationRoute
    {
        Undefined, AU, BOE, EPI, IA, IF, IM, IMM, IN, IV, IU, OP, PO, PV, SQ, SQI, T, TP, OTHER, ICAR, IP, TD, IGAS, ITUM, OU, NEB, ONAS
    }
}
