/*
 * Declares session state (current user, pin and token), a token setter beside the Token property,
 * expiry and agreement checks, and an AgreementsApprovalRequired event.
 */
using System;
using System.Threading.Tasks;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Models;

namespace Dranovex.Mobile.Domain.Services
{
    public interface ISessionManager
    {
        User CurrentUser { get; set; }
        string Pin { get; set; }
        event EventHandler AgreementsApprovalRequired;
        MorpheusToken Token { get; set; }
        void SetToken(MorpheusToken token);
        Task<bool> AreAgreementsUpToDate();
        bool IsTokenExpired();
        string GetPassword();
    }
}
