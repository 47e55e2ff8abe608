/*
 * Contract for a provider's user-directory facade: once initialized with an authenticator, it
 * reads users and their metadata and builds a service object for each user email.
 */
namespace PrinoVex.Web.ProviderFacade
{
    using PrinoVex.Web.Common;

    public interface IProviderFacade
    {
        string UserEmailID { get; }
        IAuthenticator Authenticator { get; }
        IProviderFacade Initialize(IAuthenticator Authenticator);
        IUserServices GetUserService(string UserEmailID);
        void SetUserAuthenticator(IAuthenticator Authenticator);
        UserItem ReadUser(ProviderSelect ProviderSelect);
        IPageIterator<UserItem> ReadUsers(ProviderQuery ProviderQuery);
        UserMetaData GetUserMetaData(UserItem UserItem);
    }
}
