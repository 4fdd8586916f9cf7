/*
 * Pairs a numeric error code with an optional text description. The nested ErrorCodes class holds
 * the known code values as named constants. Code that builds an ErrorMessageDto can pass one of
 * these constants as its first argument.
 */
namespace Dranovex.Api.Shared.Models
{
    public class ErrorMessageDto
    {
        public int ErrorCode { get; set; }
        public string ErrorDescription { get; set; }

        /// <summary>
        /// The description defaults to null, so a code alone is enough to build the message.
        /// </summary>
        public ErrorMessageDto(int errorCode, string errorDescription = null)
        {
            // The code is not checked against ErrorCodes, so any int is accepted as it stands.
            ErrorCode = errorCode;
            ErrorDescription = errorDescription;
        }

        /// <summary>
        /// These values are const, so the compiler copies them into calling assemblies. Changing a
        /// number means those callers must be rebuilt, and any number already stored or sent
        /// elsewhere would no longer match its name. Each value shown here is distinct, and a new
        /// constant should keep it that way.
        /// </summary>
        public static class ErrorCodes
        {
            public const int UserInvalidForForgotPassword = 1;

            public const int InvalidPasswordResetToken = 2;

            public const int InvalidLoginToken = 3;

            public const int RegistrationFailed = 4;

            public const int InvalidCurrentPassword = 5;

            public const int UndefinedCowItem = 6;

            public const int DuplicatedPenNumber = 7;

            public const int DuplicatedRequest = 8;

            public const int UserAlreadyHasAccessToDairy = 9;

            public const int InvalidDairyRole = 10;

            public const int DuplicatedHerdCode = 11;

            public const int InvalidPartialUpdateData = 12;

            public const int InvalidUserOrPassword = 13;

            public const int LastUserWithUserManagementPermissions = 14;

            public const int DuplicatedHerdChange = 15;

            public const int NotReplaceableZoneIntegration = 16;

            public const int InvalidHerdChange = 17;

            public const int InvalidFeedChange = 18;

            public const int InvalidPenCountForAsFedFeedAdjustment = 19;

            public const int InvalidEventChange = 20;

            public const int InvalidCompanyRole = 21;

            public const int UserAlreadyHasAccessToCompany = 22;

            /// <summary>
            /// The numbering jumps from 22 to 25, so no constant in this class takes 23 or 24.
            /// </summary>
            public const int LastRoleWithUserManagementPermissions = 25;

            public const int DuplicatedStandardItemNumber = 26;

            public const int InvalidFeatureRole = 27;

            public const int UserAlreadyHasAccessToFeature = 28;

            public const int UserIsNotAManager = 29;

            public const int LastUserInRoleWithMustHaveUsers = 30;

            public const int FailedSanityCheck = 31;

            public const int DuplicatedDairyOutgoingIntegration = 32;

            public const int InvalidScheduledActivityType = 33;

            public const int InvalidStandardEventCode = 34;

            public const int InvalidScheduledActivityStatus = 35;

            public const int DuplicatedDisposalCode = 36;

            public const int DuplicatedBreedingCode = 37;

            public const int DuplicatedSireDefault = 38;

            public const int DuplicatedProtocolNumber = 39;

            public const int InvalidOverheadItemValue = 40;

            public const int DuplicatedEventCode = 41;

            public const int DuplicatedCommand = 42;

            public const int DuplicatedCowNumber = 43;

            public const int DuplicatedReportCommandDefinition = 44;

            public const int DuplicatedSourceFarmNumber = 45;

            public const int DuplicatedStandardEventCode = 46;

            public const int DuplicatedEventName = 47;

            public const int ProtocolDefinitionOrderInconsistency = 48;

            public const int DuplicatedDairyProductFeature = 49;

            public const int IncorrectProductTypeException = 50;

            public const int ProtocolNotFound = 51;

            public const int ProtocolDisabled = 52;

            public const int EventCodeDefinitionNotFound = 53;

            public const int InvalidProtocolPlanCancellationDate = 54;

            public const int ProtocolPlanWithoutOpenTasks = 55;

            public const int InvalidProtocolPlanReactivationDate = 56;

            public const int ProtocolHasCancelledRequiredTasks = 57;

            public const int InvalidData = 58;

            public const int ConstraintInvalidOperator = 59;
            public const int DuplicatedTechnician = 60;

            /// <summary>
            /// The values jump from 60 to 100 here, and the three constants that follow use 100 to
            /// 102.
            /// </summary>
            public const int ItemIsProtected = 100;

            public const int ItemIsNotStored = 101;

            public const int ItemIsUndefined = 102;

            /// <summary>
            /// At 200, this value stands apart from all the other codes.
            /// </summary>
            public const int FailedWorklistUpdate = 200;
        }
    }
}
