/*
 * Carries the user and PIN for SessionManager's SilentAuthenticationRequired event.
 */
using System;
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Domain.Services
{
    public class SilentAuthenticationEventArgs : EventArgs
    {
        public User User { get; set; }
        public string Pin { get; set; }
    }
}
