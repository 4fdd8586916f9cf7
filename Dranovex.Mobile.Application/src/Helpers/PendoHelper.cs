/*
 * Gathers user, dairy and crash context from the navigation service's current user, dairy, cow and
 * worklist into string dictionaries. GetUserInfo and GetDairyInfo both add the numeric product
 * type from GetProductType. ProcessException sends an exception's innermost cause to App Center
 * Crashes, with GetExceptionInfo as its properties. The constructor publishes each new object
 * through the static Instance, so Instance returns the most recently built helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AppCenter.Crashes;
using Dranovex.Mobile.Application.AppCenter;
using Dranovex.Mobile.Application.Configuration;
using Dranovex.Mobile.Application.Navigation;

namespace Dranovex.Mobile.Application.Helpers
{
    public class PendoHelper
    {
        private readonly IMorpheusNavigationService _navigationService;
        private readonly IConfigurationSettings _configuration;
        private readonly INetworkHelper _networkHelper;

        /// <summary>
        /// Set only by the constructor, so it is null until a helper is built.
        /// </summary>
        public static PendoHelper Instance { get; private set; }

        public PendoHelper(IConfigurationSettings configuration, IMorpheusNavigationService navigationService, INetworkHelper networkHelper)
        {
            _configuration = configuration;
            _navigationService = navigationService;
            _networkHelper = networkHelper;
            Instance = this;
        }

        public Dictionary<string, string> GetUserInfo()
        {
            var productType = GetProductType();

            // With no current user, visitorId and user_id become "" while email, full_name and
            // DC_lang are null. User is read without '?.', so a current user needs a non-null
            // User.
            var info = new Dictionary<string, string>
            {
                { "visitorId", SetEnvironmentToString(_navigationService.CurrentUser?.Email) ?? "" },
                { "email", _navigationService.CurrentUser?.Email },
                { "full_name", _navigationService.CurrentUser?.FullName },
                { "DC_lang", _navigationService.CurrentUser?.Details?.Language },
                { "user_id", _navigationService.CurrentUser?.User.Id.ToString() ?? "" }
            };

            info.Add("productType", productType);
            // With no current dairy, state and country are "", but a dairy lacking Summary or
            // Address gives null.
            info.Add("state", _navigationService.CurrentDairy != null ? _navigationService.CurrentDairy?.Summary?.Summary?.Address?.StateProvince : string.Empty);
            info.Add("country", _navigationService.CurrentDairy != null ? _navigationService.CurrentDairy?.Summary?.Summary?.Address?.Country : string.Empty);
            // A dairy with no herd codes gives an empty role.
            info.Add("dairyRole", _navigationService.CurrentDairy?.Summary?.Summary?.HerdCodes != null ? string.Join(", ", _navigationService.CurrentDairy?.Summary?.Summary?.HerdCodes?.ToArray()) : string.Empty);
            return info;
        }

        public Dictionary<string, string> GetDairyInfo()
        {
            var productType = GetProductType();

            var info = new Dictionary<string, string>
            {
                { "accountId", SetEnvironmentToString(_navigationService.CurrentDairy?.Model?.Id.ToString()) ?? "" }
            };

            // Interpolation turns a missing id into "", whereas dairyName, dairyCountry and
            // dairyState stay null.
            info.Add("dairyId", $"{_navigationService.CurrentDairy?.Model?.Id}");
            info.Add("dairyName", _navigationService.CurrentDairy?.Model?.Name);
            info.Add("dairyCountry", _navigationService.CurrentDairy?.Summary?.Summary?.Address?.Country);
            info.Add("dairyState", _navigationService.CurrentDairy?.Summary?.Summary?.Address?.StateProvince);
            // Herd codes are joined with ", ", so ["A1", "B2"] becomes "A1, B2".
            info.Add("herdcode", _navigationService.CurrentDairy?.Summary?.Summary?.HerdCodes != null ? string.Join(", ", _navigationService.CurrentDairy?.Summary?.Summary?.HerdCodes?.ToArray()) : string.Empty);
            info.Add("productType", productType);
            return info;
        }

        public string SetEnvironmentToString(string value)
        {
            // Returns its input unchanged, so visitorId is the email and accountId is the dairy
            // id.
            return value;
        }

        public void ProcessException(Exception e)
        {
            var info = GetExceptionInfo();
            // GetBaseException() reports the innermost exception, so a wrapping exception is sent
            // as its inner cause.
            Crashes.TrackError(e.GetBaseException(), info);
        }

        /// <summary>
        /// As in GetUserInfo, Details and Model are accessed with '?.', so a user without
        /// Details or a dairy without Model gives empty values.
        /// </summary>
        public Dictionary<string, string> GetExceptionInfo()
        {
            // Interpolated entries turn nulls into "", while plain entries such as User Email or
            // Dairy Name can stay null.
            return new Dictionary<string, string>
            {
                { "Environment", $"{_configuration.Environment}" },
                { "User Email", _navigationService.CurrentUser?.Email },
                { "User Id", $"{_navigationService.CurrentUser?.User.Id}" },
                { "User Language", _navigationService.CurrentUser?.Details?.Language },
                { "Connection", _networkHelper.IsInternetConnectionAvailable ? "Online" : "Offline" },
                { "Dairy Id", $"{_navigationService.CurrentDairy?.Model?.Id}" },
                { "Dairy Name", _navigationService.CurrentDairy?.Model?.Name },
                { "Cow Id", $"{_navigationService.CurrentCow?.Cow?.Id}" },
                { "Cow Number", $"{_navigationService.CurrentCow?.Cow?.CowNumber}" },
                { "Last Package Update", $"{_navigationService.CurrentDairySummary?.HerdPackageMetadata?.LastModified}" },
                { "Worklist Id", $"{_navigationService.CurrentList?.Id}" },
                { "Worklist Name", _navigationService.CurrentList?.Description ?? "" },
                { "Pen Number", $"{_navigationService.CurrentWorlistAnimal?.WorklistCow?.PenNumber}" }
            };
        }

        private string GetProductType()
        {
            var productType = string.Empty;
            if (_navigationService.CurrentDairy != null)
            {
                try
                {
                    var type = _navigationService.CurrentDairy?.Summary?.Summary?.ProductType;
                    // A missing product type, or a missing Summary on the way to it, makes .Value
                    // throw InvalidOperationException. That exception is reported to
                    // DiagnosticsHelper and the result stays "". Otherwise the enum's numeric
                    // value is used, so a member with value 2 gives "2".
                    productType = ((int)type.Value).ToString();
                }
                catch (InvalidOperationException e)
                {
                    DiagnosticsHelper.Instance?.ProcessException(e);
                }
            }

            return productType;
        }
    }
}
