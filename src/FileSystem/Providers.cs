/*
 * Keeps each item as a JSON file named by its ID under RootFolder/UserID/RelativePath, creating
 * folders on first use. The authenticator only checks that a folder exists, the user provider
 * treats each subfolder of RootFolder as a user and counts its files and bytes, and the four
 * providers fix the item and folder subfolder names.
 */
namespace PrinoVex.Web.FileSystem
{
    using PrinoVex.Web.Common;
    using System.Text.Json;

    public class FileProvider<T>(string ItemPath, string FolderPath) : ItemProvider<T>(ItemPath, FolderPath) where T : ProviderItem
    {
        protected override TItem Load<TItem>(string RelativePath, ProviderSelect ProviderSelect)
        {
            string FileName = Path.Combine(Folder(RelativePath), ProviderSelect.ID + ".json");
            // A missing file yields default, so an unknown ID reads as null.
            return File.Exists(FileName) ? JsonSerializer.Deserialize<TItem>(File.ReadAllText(FileName)) : default;
        }

        protected override List<TItem> List<TItem>(string RelativePath, ProviderQuery ProviderQuery, int Skip)
        {
            // Each page deserializes every file in the folder, sorted by file name, then filters
            // by FolderID and skips; a null or empty FolderID keeps all.
            return Directory.GetFiles(Folder(RelativePath), "*.json").Order(StringComparer.Ordinal).Select(FileName => JsonSerializer.Deserialize<TItem>(File.ReadAllText(FileName)))
                .Where(Item => string.IsNullOrEmpty(ProviderQuery.FolderID) || Item.FolderID == ProviderQuery.FolderID)
                .Skip(Skip).Take(ProviderQuery.PageSize).ToList();
        }

        protected override TItem Save<TItem>(string RelativePath, TItem Item)
        {
            // An item without an ID gets a new GUID; a write with an existing ID overwrites that
            // file. The same object is returned, now holding the ID.
            Item.ID ??= Guid.NewGuid().ToString();
            File.WriteAllText(Path.Combine(Folder(RelativePath), Item.ID + ".json"), JsonSerializer.Serialize(Item));
            return Item;
        }

        private string Folder(string RelativePath)
        {
            AuthenticationConfig Config = Authenticator.AuthenticationConfig;
            // CreateDirectory makes the path on reads too, so any config's UserID folder then
            // appears as a user to UserProvider.
            return Directory.CreateDirectory(Path.Combine(Config.RootFolder, Config.UserID, RelativePath)).FullName;
        }
    }

    public class Authenticator : IAuthenticator
    {
        public AuthenticationConfig AuthenticationConfig { get; private set; }

        public IAuthenticator Initialize(AuthenticationConfig AuthenticationConfig)
        {
            this.AuthenticationConfig = AuthenticationConfig;
            return this;
        }

        public IAuthenticator Authenticate()
        {
            // An admin needs RootFolder itself, any other user RootFolder/UserID; an unknown user
            // such as d@x throws DirectoryNotFoundException.
            string Folder = Path.Combine(AuthenticationConfig.RootFolder, AuthenticationConfig.IsAdminUser ? "" : AuthenticationConfig.UserID);
            if (!Directory.Exists(Folder))
            {
                throw new DirectoryNotFoundException(Folder);
            }
            return this;
        }
    }

    public class UserProvider : IUserProvider<UserItem>
    {
        private IAuthenticator Authenticator;

        public void SetAuthenticator(IAuthenticator Authenticator)
        {
            this.Authenticator = Authenticator;
        }

        public UserItem Read(ProviderSelect ProviderSelect)
        {
            // Lists all users in one page and returns null when none has the ID.
            return Read(new ProviderQuery { PageSize = int.MaxValue }).NextPage().Find(User => User.ID == ProviderSelect.ID);
        }

        public IPageIterator<UserItem> Read(ProviderQuery ProviderQuery)
        {
            // Each subfolder name serves as both ID and PrimaryEmail; FolderID is ignored.
            return new PageIterator<UserItem>(Skip => Directory.GetDirectories(Authenticator.AuthenticationConfig.RootFolder).Select(Path.GetFileName)
                .Order(StringComparer.Ordinal).Skip(Skip).Take(ProviderQuery.PageSize).Select(Email => new UserItem { ID = Email, PrimaryEmail = Email }).ToList());
        }

        public UserMetaData GetUserMetaData(UserItem UserItem)
        {
            // Counts every file below the user's folder, items and folder records alike; a user
            // without a folder throws DirectoryNotFoundException.
            FileInfo[] Files = new DirectoryInfo(Path.Combine(Authenticator.AuthenticationConfig.RootFolder, UserItem.ID)).GetFiles("*", SearchOption.AllDirectories);
            return new UserMetaData { UserID = UserItem.ID, ItemCount = Files.Length, StorageUsed = Files.Sum(Info => Info.Length) };
        }
    }

    public class EmailProvider() : FileProvider<EmailItem>("Emails", "EmailFolders"), IEmailProvider<EmailItem>
    {
    }

    public class DocumentProvider() : FileProvider<DocumentItem>("Documents", "DocumentFolders"), IDocumentProvider<DocumentItem>
    {
    }

    public class CalendarProvider() : FileProvider<CalendarItem>("Calendars", "CalendarFolders"), ICalendarProvider<CalendarItem>
    {
    }

    public class ContactProvider() : FileProvider<ContactItem>("Contacts", "ContactFolders"), IContactProvider<ContactItem>
    {
    }
}
