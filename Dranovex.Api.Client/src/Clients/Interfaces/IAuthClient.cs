using Refit;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Auth;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    /// <summary>
    /// DranovexApi client, handles communication by calling Dranovex Api.
    /// </summary>
    public interface IAuthClient
    {
        /// <summary>
        /// Requests a sign up, by providing the email address.
        /// If no address exists in the database, throws exception,
        /// otherwise sends the email with sign up confirmation code to that address.
        /// </summary>
        /// <param name="email">The email address to send the email to.</param>
        /// <returns>The message of result for sending an email.</returns>
        [Post("/auth/signup/{email}")]
        Task<RestResult<MessageDto>> RequestSignUpAsync(string email);

        /// <summary>
        /// Finishes the sign up process. The token is the signup confirmation code.
        /// </summary>
        /// <param name="token">The signup confirmation code.</param>
        /// <param name="finishSignUpDto">The additional information to finish sign up.</param>
        /// <returns>The success result.</returns>
        [Post("/public/auth/signup/{token}:finish")]
        Task<RestResult<bool>> FinishSignUpAsync(string token, FinishSignUpDto finishSignUpDto);

        /// <summary>
        /// Finishes the lite sign up process. Uses the token to indentify the user and mark it as a verified email account.
        /// </summary>
        /// <param name="token">The signup confirmation code.</param>
        /// <param name="finishSignUpLiteDto">The additional information to finish sign up.</param>
        /// <returns>The success result.</returns>
        [Post("/public/auth/signup/{token}:finish-lite")]
        Task<RestResult<bool>> FinishSignUpLiteAsync(string token, FinishSignUpLiteDto finishSignUpLiteDto);

        /// <summary>
        /// Requests a forget password, by providing the email address.
        /// If no address exists in the database, throws exception,
        /// otherwise sends the email with forgot password confirmation code to that address.
        /// </summary>
        /// <param name="email">The email address to send the email to.</param>
        /// <returns>The message of result for sending an email.</returns>
        [Post("/auth/forgotpassword/{email}")]
        Task<RestResult<MessageDto>> RequestForgotPasswordEmailAsync(string email);

        /// <summary>
        /// Refresh token.
        /// Gets new Api Token and a new Api Refresh Token
        /// </summary>
        /// <returns>Api Token DTO.</returns>
        [Post("/Auth/refreshtoken")]
        Task<RestResult<LoginTokenDto>> RefreshTokenAsync();

        /// <summary>
        /// Log out by removing the refresh token from the database.
        /// </summary>
        /// <returns>Success result</returns>
        [Delete("/Auth/logout")]
        Task<RestResult<bool>> LogoutAsync();

        /// <summary>
        /// Verifies the password reset token is valid
        /// </summary>
        /// <param name="token">token to check</param>
        /// <returns>Message response whether token is valid or not.</returns>
        [Get("/auth/resetpassword/{token}:verify")]
        Task<RestResult<MessageDto>> VerifyPasswordResetTokenAsync(string token);

        /// <summary>
        /// Resets the user's password with the reset code provided.
        /// </summary>
        /// <param name="token">The password reset code associated with the user.</param>
        /// <param name="newPassword">The new password, confirm password and hashes.</param>
        /// <returns>The token consisting of the bearer, expires and access control roles.</returns>
        [Put("/Auth/resetpassword/{token}")]
        Task<RestResult<LoginTokenDto>> ResetPasswordAsync(string token, NewPasswordDto newPassword);

        /// <summary>
        /// Logs in user with credntials provided.
        /// </summary>
        /// <param name="credentials">The username/email and passowrd (hashed)</param>
        /// <returns>The token consisting of the bearer, expires and access control roles.</returns>
        [Post("/Auth/login")]
        Task<RestResult<LoginTokenDto>> LoginAsync(LoginCredentialsDto credentials);

        /// <summary>
        /// Log's in using the google as authentication provider.
        /// </summary>
        /// <returns>The results of the google challenge.</returns>
        [Get("/auth/logingoogle")]
        Task<RestResult<LoginTokenDto>> LoginWithGoogleAsync();

        /// <summary>
        /// Login in user with an admin token
        /// </summary>
        /// <param name="adminToken">The admin token associated with the user.</param>
        /// <returns>The token consisting of the bearer, expires and access control roles.</returns>
        [Get("/Auth/login/{adminToken}")]
        Task<RestResult<LoginTokenDto>> LoginAdminAsync(string adminToken);

        /// <summary>
        /// Changes a user's password with current password provided.
        /// </summary>
        /// <param name="changePassword">The new password, current password, and hashes associated to the user.</param>
        /// <returns>The success result</returns>
        [Put("/Auth/changepassword")]
        Task<RestResult<bool>> ChangePasswordAsync(ChangePasswordDto changePassword);

        /// <summary>
        /// Verifies that a user has access rights to the dairy with the associated dairy id and dairy access level provided.
        /// </summary>
        /// <param name="dairyId">The dairy Id to verify access control for</param>
        /// <param name="dairyAccessLevel">The type of dairy access required (owner, reviewer, viewer)</param>
        /// <returns>The boolean result.</returns>
        [Get("/auth/dairies/{dairyId}/is{dairyAccessLevel}")]
        Task<RestResult<bool>> VerifyDairyAccessLevelAsync(ulong dairyId, DairyAccessLevel dairyAccessLevel);

        /// <summary>
        /// Verifies that a user has access rights a dairy with the associated herd code and dairy access level provided.
        /// </summary>
        /// <param name="herdcode">The dairy's unique herdcode to verify access control for</param>
        /// <param name="dairyAccessLevel">The type of dairy access required (owner, reviewer, viewer)</param>
        /// <returns>The boolean result.</returns>
        [Get("/auth/dairies/{herdcode}/is{dairyAccessLevel}")]
        Task<RestResult<bool>> VerifyDairyAccessLevelByHerdcodeAsync(string herdcode, DairyAccessLevel dairyAccessLevel);

        /// <summary>
        /// Verifies that a user has access rights to a company with the associated company id and company access level provided.
        /// </summary>
        /// <param name="companyId">The company Id to verify access control for</param>
        /// <param name="companyAccessLevel">The type of company access required (owner, viewer)</param>
        /// <returns>The boolean result.</returns>
        [Get("/auth/company/{companyId}/is{companyAccessLevel}")]
        Task<RestResult<bool>> VerifyCompanyAccessLevelAsync(ulong companyId, CompanyAccessLevel companyAccessLevel);

        /// <summary>
        /// If the authentican is a zone integration, It will check the given dairies are the vendor zone is allowed to access with the given permission.
        /// </summary>
        /// <param name="dairyAccessLevel">The type of dairy access required (owner, reviewer, viewer)</param>
        /// <returns>The boolean result.</returns>
        [Get("/auth/dairies/is{dairyAccessLevel}")]
        Task<RestResult<bool>> VerifyZoneIntegrationDairyAccessLevelAsync(DairyAccessLevel dairyAccessLevel);

        /// <summary>
        /// Verifies that a user has access rights a system access level with the associated system access level provided.
        /// </summary>
        /// <param name="systemAccessLevel">The type of system access required (admin)</param>
        /// <returns>The boolean result.</returns>
        [Get("/auth/system/is{systemAccessLevel}")]
        Task<RestResult<bool>> VerifySystemAccessLevelAsync(SystemAccessLevel systemAccessLevel);

        /// <summary>
        /// Checks if the user has any of the dairy access level provided
        /// </summary>
        /// <param name="dairyAccessLevel">The access control type that we need to verify </param>
        /// <param name="dairies">The dairies to check the veification with.</param>
        /// <returns>Boolean result that indicates</returns>
        [Get("/auth/dairies/is{dairyAccessLevel}")]
        Task<RestResult<bool>> VerifyDairiesAccessLevel(DairyAccessLevel dairyAccessLevel,  [Query(CollectionFormat.Multi)] IList<ulong> dairies);

        /// <summary>
        ///  Verifies that a user has access to a feature for the Dairy Id specified or has the permission based on their system access level AdminAdmin or AdminSupport.
        /// </summary>
        /// <param name="featureKey">The feature key to verify.</param>
        /// <param name="featureRole">The role required for the feature.</param>
        /// <returns>A boolean result.</returns>
        [Get("/auth/dairies/{dairyId}/feature/{featureKey}/role/{featureRole}")]
        Task<RestResult<bool>> VerifyFeaturePermissions(string featureKey, string featureRole, ulong dairyId);

        /// <summary>
        /// Verifies that a user has access to a feature or has the permission based on their system access level AdminAdmin or AdminSupport.
        /// </summary>
        /// <param name="featureKey">The feature key to verify.</param>
        /// <param name="featureRole">The role required for the feature.</param>
        /// <returns>A boolean result.</returns>
        [Get("/auth/feature/{featureKey}/role/{featureRole}")]
        Task<RestResult<bool>> VerifyFeatureRolePermissionsAsync(string featureKey, string featureRole);

        /// <summary>
        /// Verifies that a user has access to a feature or has the permission based on their system access level AdminAdmin or AdminSupport.
        /// </summary>
        /// <param name="featureKey">The feature key to verify.</param>
        /// <param name="dairyId">The dairy Id to verify.</param>
        /// <returns>A boolean result.</returns>
        [Get("/auth/dairies/{dairyId}/feature/{featureKey}/productfeature")]
        Task<RestResult<bool>> VerifyFeatureDairyPermissionsAsync(string featureKey, ulong dairyId);

        /// <summary>
        /// Introspects the token returned by the authorization server.
        /// </summary>
        /// <param name="token">The introspection DTO containing the token.</param>
        /// <returns>The results of the token introspection.</returns>
        [Post("/auth/introspect")]
        Task<RestResult<Dictionary<string, object>>> IntrospectTokenAsync(IntrospectionDto token);

        /// <summary>
        /// Gets the login information from the token.
        /// </summary>
        /// <returns>The login information from the token</returns>
        [Get("/auth/login/info")]
        Task<RestResult<Dictionary<string, string>>> GetUserInfoAsync();
    }
}
