/*
 * Shared base for the provider facades. The type argument picks the user provider, which is
 * created once per facade and receives every user read and metadata call. Initialize stores the
 * authenticator and its config's UserID and hands the authenticator to the provider, and
 * subclasses build the per-user services in GetUserService.
 */
namespace PrinoVex.Web.ProviderFacade
{

    using PrinoVex.Web.Common;
    using System.Runtime.CompilerServices;
    using FSYST=PrinoVex.Web.FileSystem;

    public abstract partial class ProviderFacade<TUserProvider> : IProviderFacade
                                                where TUserProvider : IUserProvider<UserItem>, new()
    {
        public string UserEmailID { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]private set; }
        public IAuthenticator Authenticator { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]private set; }
        
        private TUserProvider UserProviderInstance { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProviderFacade()
        {
            UserProviderInstance = new TUserProvider();
        }

        /// <summary>
        /// These are the default selection fields for single-user and paged reads; they stay null
        /// unless a subclass or caller sets them.
        /// </summary>
        public string[] UserIdSelectionFields { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }
        public string[] UserSelectionFields { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UserMetaData GetUserMetaData(UserItem UserItem)
        {
            return UserProviderInstance.GetUserMetaData(UserItem);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IProviderFacade Initialize(IAuthenticator Authenticator)
        {
            this.Authenticator = Authenticator;
            // This throws if Authenticator is null, because its config is read here before the
            // provider is updated.
            UserEmailID = Authenticator.AuthenticationConfig.UserID;
            UserProviderInstance.SetAuthenticator(Authenticator);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetUserAuthenticator(IAuthenticator Authenticator)
        {
            // This replaces only the provider's authenticator; Authenticator and UserEmailID keep
            // the values set by Initialize, and subclasses still read Authenticator when they
            // build user services.
            UserProviderInstance.SetAuthenticator(Authenticator);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UserItem ReadUser(ProviderSelect ProviderSelect)
        {
            // The defaults apply only when SelectionFields is null; an empty array from the caller
            // is kept as it is.
            ProviderSelect.SelectionFields ??= UserIdSelectionFields;
            return UserProviderInstance.Read(ProviderSelect);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IPageIterator<UserItem> ReadUsers(ProviderQuery ProviderQuery)
        {
            ProviderQuery.SelectionFields ??= UserSelectionFields;
            return UserProviderInstance.Read(ProviderQuery);
        }

        public abstract IUserServices GetUserService(string CurrentUserEmailID);
    }
}
