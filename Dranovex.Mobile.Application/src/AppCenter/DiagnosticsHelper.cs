/*
 * Sends handled exceptions to App Center Crashes with a map of the app's current user, dairy, cow,
 * worklist, connection and environment, and gives every crash report an environment text
 * attachment. The constructor registers that attachment callback and publishes itself as Instance,
 * so neither takes effect until an instance exists.
 */
using System;
using System.Collections.Generic;
using Microsoft.AppCenter.Crashes;
using Dranovex.Mobile.Application.Configuration;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Navigation;

namespace Dranovex.Mobile.Application.AppCenter
{
    public class DiagnosticsHelper
    {
        private readonly IConfigurationSettings _configuration;
        private readonly IMorpheusNavigationService _navigationService;
        private readonly INetworkHelper _networkHelper;

        /// <summary>
        /// Null until the constructor runs; a second construction replaces both this and the
        /// Crashes attachment callback.
        /// </summary>
        public static DiagnosticsHelper Instance { get; private set; }

        public DiagnosticsHelper(IConfigurationSettings configuration, IMorpheusNavigationService navigationService, INetworkHelper networkHelper)
        {
            _configuration = configuration;
            _navigationService = navigationService;
            _networkHelper = networkHelper;
            Crashes.GetErrorAttachments = AddAdditionalErrorInformation;
            Instance = this;
        }

        public void ProcessException(Exception e)
        {
            var exceptionInfo = GetExceptionInfo();
            // GetBaseException follows the InnerException chain, so a TargetInvocationException
            // wrapping a NullReferenceException is reported as the NullReferenceException; a null
            // e throws here.
            Crashes.TrackError(e.GetBaseException(), exceptionInfo);
        }

        /// <summary>
        /// Interpolated entries become empty strings when any null-conditional link is null; Email,
        /// Language and Dairy Name go in unformatted and may be null, while Worklist Name falls
        /// back to an empty string.
        /// </summary>
        public Dictionary<string, string> GetExceptionInfo()
        {
            var exceptionInfo = new Dictionary<string, string>
            {
                { "Environment", $"{_configuration.Environment}" },
                { "User Email", _navigationService.CurrentUser?.Email},
                { "User Id", $"{_navigationService.CurrentUser?.User.Id}"},
                { "User Language", _navigationService.CurrentUser?.Details?.Language},
                { "Connection", _networkHelper.IsInternetConnectionAvailable?"Online":"Offline"},
                { "Dairy Id", $"{_navigationService.CurrentDairy?.Model?.Id}" },
                { "Dairy Name", _navigationService.CurrentDairy?.Model?.Name},
                { "Cow Id", $"{_navigationService.CurrentCow?.Cow?.Id}"},
                { "Cow Number",$"{_navigationService.CurrentCow?.Cow?.CowNumber}"},
                { "Last Package Update",$"{_navigationService.CurrentDairySummary?.HerdPackageMetadata?.LastModified}"},
                { "Worklist Id", $"{_navigationService.CurrentList?.Id}"},
                { "Worklist Name", _navigationService.CurrentList?.Description??""},
                { "Pen Number",$"{_navigationService.CurrentWorlistAnimal?.WorklistCow?.PenNumber}"}
            };

            return exceptionInfo;
        }

        private IList<ErrorAttachmentLog> AddAdditionalErrorInformation(ErrorReport report)
        {
            // Returns one attachment, error.txt, holding the configured environment; the array
            // satisfies the IList return type.
            var logs = new[]
            {
                ErrorAttachmentLog.AttachmentWithText($"Environment: {_configuration.Environment}", "error.txt")
            };

            return logs;
        }
    }
}
