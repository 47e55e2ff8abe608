/*
 * Builds a file-system user service for one email address; unlike the Google and Microsoft
 * facades, it creates and authenticates a new authenticator on every call and caches nothing.
 */
namespace PrinoVex.Web.ProviderFacade
{
    using PrinoVex.Web.Common;
    using System.Runtime.CompilerServices;

    public class FileSystemFacade : ProviderFacade<PrinoVex.Web.FileSystem.UserProvider>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IUserServices GetUserService(string UserEmailID)
        {
            IAuthenticator UserAuthenticator = new PrinoVex.Web.FileSystem.Authenticator();
            // This reads the facade's Authenticator, so Initialize must have run first; the config
            // parsed back from JSON is then set to this user as non-admin.
            UserAuthenticator.Initialize(AuthenticationConfig.DeserializeFromJSonString(Authenticator.AuthenticationConfig.SerializeToJSonString())
                            .SetUserID(UserEmailID)
                            .SetIsAdminUser(false)).Authenticate();
            FilesystemUserService UserService = new FilesystemUserService();
            UserService.Initialize(UserAuthenticator);
            return UserService;
        }
    }
}
