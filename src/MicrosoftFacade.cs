/*
 * Hands out Microsoft user services and caches one authenticated authenticator per user email in a
 * concurrent dictionary. It works like the Google facade, except that its constructor sets no
 * default user selection fields, so ReadUser and ReadUsers keep a null selection unless one is
 * supplied.
 */
namespace PrinoVex.Web.ProviderFacade
{
    using PrinoVex.Web.Common;
    using System.Collections.Concurrent;
    using System.Runtime.CompilerServices;

    public class MicrosoftFacade : ProviderFacade<PrinoVex.Web.SysMicrosoft.UserProvider>
    {
        private ConcurrentDictionary<string, PrinoVex.Web.Common.IAuthenticator> UserAuthenticators;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IUserServices GetUserService(string CurrentUserEmailID)
        {
            var UserService = new MicrosoftUserService();
            UserService.Initialize(GetCurrentUserAuthenticator(CurrentUserEmailID));
            return UserService;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private PrinoVex.Web.Common.IAuthenticator GetCurrentUserAuthenticator(string CurrentUserEmailID)
        {
            PrinoVex.Web.Common.IAuthenticator Auth = null;
            // The key check and the lookup are separate steps; if the email is absent, Auth stays
            // null and a new authenticator is built below.
            if (UserAuthenticators.Keys.Contains(CurrentUserEmailID))
            {
                UserAuthenticators.TryGetValue(CurrentUserEmailID, out Auth);
            }

            if (Auth == null)
            {
                Auth = new PrinoVex.Web.SysMicrosoft.Authenticator();
                // This needs the facade's Authenticator from Initialize; the user config is set to
                // this email as a non-admin user.
                Auth.Initialize(AuthenticationConfig.DeserializeFromJSonString(Authenticator.AuthenticationConfig.SerializeToJSonString())
                            .SetUserID(CurrentUserEmailID)
                            .SetIsAdminUser(false)).Authenticate();
                UserAuthenticators.TryAdd(CurrentUserEmailID, Auth);
            }
            return Auth;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MicrosoftFacade() : base()
        {
            UserAuthenticators = new ConcurrentDictionary<string, PrinoVex.Web.Common.IAuthenticator>();
        }
    }
}
