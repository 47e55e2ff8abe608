/*
 * Contracts shared by all providers: an authenticator is given a config and then authenticated,
 * item providers read one item by ID or pages by query and write items and folders, document
 * providers add chunked byte access, and user providers only read users and their usage.
 */
namespace PrinoVex.Web.Common
{
    public interface IAuthenticator
    {
        AuthenticationConfig AuthenticationConfig { get; }
        IAuthenticator Initialize(AuthenticationConfig AuthenticationConfig);
        IAuthenticator Authenticate();
    }

    public interface IItemProvider<T>
    {
        void SetAuthenticator(IAuthenticator Authenticator);
        T Read(ProviderSelect ProviderSelect);
        IPageIterator<T> Read(ProviderQuery ProviderQuery);
        T Write(T Item);
        Dictionary<string, T> Write(List<T> Items);
        FolderItem ReadFolder(ProviderSelect ProviderSelect);
        IPageIterator<FolderItem> ReadFolder(ProviderQuery ProviderQuery);
        FolderItem WriteFolder(FolderItem FolderItem);
    }

    public interface IEmailProvider<T> : IItemProvider<T>
    {
    }

    public interface ICalendarProvider<T> : IItemProvider<T>
    {
    }

    public interface IContactProvider<T> : IItemProvider<T>
    {
    }

    public interface IDocumentProvider<T> : IItemProvider<T>
    {
        /// <summary>
        /// ChunkData goes by ref so an implementation can move its Offset on for the next call.
        /// </summary>
        bool WriteChunk(T Item, ref ChunkData ChunkData);
        bool ReadChunk(T Item, ref ChunkData ChunkData);
    }

    public interface IUserProvider<T>
    {
        void SetAuthenticator(IAuthenticator Authenticator);
        T Read(ProviderSelect ProviderSelect);
        IPageIterator<T> Read(ProviderQuery ProviderQuery);
        UserMetaData GetUserMetaData(T Item);
    }
}
