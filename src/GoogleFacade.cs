/*
 * Hands out Google user services and keeps one authenticated authenticator per user email in a
 * concurrent dictionary, so later calls for the same email reuse it instead of authenticating
 * again. Each authenticator is built from the facade's own config, so Initialize must run before
 * GetUserService.
 */
namespace PrinoVex.Web.ProviderFacade
{
    using PrinoVex.Web.Common;
    using System.Collections.Concurrent;
    using System.Runtime.CompilerServices;

    public class GoogleFacade : ProviderFacade<PrinoVex.Web.Google.UserProvider>
    {
        private ConcurrentDictionary<string, PrinoVex.Web.Common.IAuthenticator> UserAuthenticators;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public GoogleFacade() : base()
        {
            UserAuthenticators = new ConcurrentDictionary<string, PrinoVex.Web.Common.IAuthenticator>();

            // These are the defaults for ReadUser and ReadUsers when a request names no fields;
            // both lists ask for the page token and for each user's id, primary email, org unit
            // path and name.
            UserIdSelectionFields = new string[] { "nextPageToken", "users(id, primaryEmail,orgUnitPath,name)" };
            UserSelectionFields = new string[] { "nextPageToken", "users(id, primaryEmail,orgUnitPath,name)" };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IUserServices GetUserService(string CurrentUserEmailID)
        {
            var UserService = new GoogleUserService();
            UserService.Initialize(GetCurrentUserAuthenticator(CurrentUserEmailID));
            return UserService;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private PrinoVex.Web.Common.IAuthenticator GetCurrentUserAuthenticator(string CurrentUserEmailID)
        {
            PrinoVex.Web.Common.IAuthenticator Auth = null;
            if (UserAuthenticators.Keys.Contains(CurrentUserEmailID))
            {
                UserAuthenticators.TryGetValue(CurrentUserEmailID, out Auth);
            }

            if (Auth == null)
            {
                Auth = new PrinoVex.Web.Google.Authenticator();
                Auth.Initialize(AuthenticationConfig.DeserializeFromJSonString(Authenticator.AuthenticationConfig.SerializeToJSonString())
                            .SetUserID(CurrentUserEmailID)
                            .SetIsAdminUser(false)).Authenticate();
                // Keys use the default string comparison, which is case-sensitive, so emails that
                // differ only in case get separate entries. If another call added this email
                // first, TryAdd keeps that entry and this call still returns its own
                // authenticator.
                UserAuthenticators.TryAdd(CurrentUserEmailID, Auth);
            }
            return Auth;
        }
    }
}
