/*
 * Signs an administrator in to the kind named by args[0], prints each user's metadata page by
 * page, then has the user named by args[3] create and read back a mail folder and message, a
 * chunked document, a calendar entry and a contact.
 */
using PrinoVex.Web.Common;
using PrinoVex.Web.ProviderFacade;
using System.Text;

IProviderFacade Facade = Example.SignIn(args[0], args[1], args[2], args[3..]);
IPageIterator<UserItem> Pages = Facade.ReadUsers(new ProviderQuery { PageSize = 2 });
// Stops at the first empty page; users c@x, a@x, b@x in pages of 2 are expected as a@x, b@x, then
// c@x.
for (List<UserItem> Page = Pages.NextPage(); Page.Count > 0; Page = Pages.NextPage())
{
    Console.WriteLine("Users: " + string.Join(", ", Page.Select(Facade.GetUserMetaData).Select(Data => $"{Data.UserID} {Data.ItemCount} items {Data.StorageUsed} bytes")));
}

IUserServices Service = Facade.GetUserService(args[3]);
FolderItem Inbox = Service.ReadEmailFolder(new ProviderSelect { ID = Service.WriteEmailFolder(new FolderItem { Name = "Inbox" }).ID });
Service.Write(new EmailItem { FolderID = Inbox.ID, Subject = "Welcome" });
Console.WriteLine($"{Inbox.Name}: {Service.ReadEmails(new ProviderQuery { FolderID = Inbox.ID }).NextPage()[0].Subject}");
DocumentItem Document = Service.Write(new DocumentItem { Name = "notes.txt" });
ChunkData Chunk = new ChunkData { Data = Encoding.UTF8.GetBytes("Written in ") };
// Chunk goes by ref so the second write starts at the Offset the first one left: 11 bytes at 0,
// then 10 at 11.
Service.WriteDocumentChunk(Document, ref Chunk);
Chunk.Data = Encoding.UTF8.GetBytes("two chunks");
Service.WriteDocumentChunk(Document, ref Chunk);
// A new ChunkData restarts at Offset 0; the 21 bytes come back as 'Written ', 'in two c', 'hunks',
// and the fourth, empty read ends the loop.
for (Chunk = new ChunkData { Length = 8 }; Service.ReadDocumentChunk(Document, ref Chunk);)
{
    Console.WriteLine($"{Document.Name}: {Encoding.UTF8.GetString(Chunk.Data)}");
}
Console.WriteLine("Calendar: " + Service.ReadCalendar(new ProviderSelect { ID = Service.Write(new CalendarItem { Subject = "Meeting" }).ID }).Subject);
Console.WriteLine("Contact: " + Service.ReadContact(new ProviderSelect { ID = Service.Write(new ContactItem { Name = "Ada" }).ID }).Name);

public static class Example
{
    /// <summary>
    /// Creates the users on the host first.
    /// </summary>
    public static IProviderFacade SignIn(string Kind, string Place, string AdminEmail, string[] Users)
    {
        (IAuthenticator Admin, IProviderFacade Facade, IItemProvider<UserItem> UserDirectory) = Kind switch
        {
            "google" => (new PrinoVex.Web.Google.Authenticator(), new GoogleFacade(), new PrinoVex.Web.Google.UserProvider()),
            "microsoft" => (new PrinoVex.Web.SysMicrosoft.Authenticator(), new MicrosoftFacade(), new PrinoVex.Web.SysMicrosoft.UserProvider()),
            _ => ((IAuthenticator)new PrinoVex.Web.FileSystem.Authenticator(), (IProviderFacade)new FileSystemFacade(), (IItemProvider<UserItem>)null)
        };
        // Only the file-system arm has no user directory; each user becomes a folder under Place,
        // and that also creates Place, which the admin's Authenticate needs to find.
        if (UserDirectory == null)
        {
            Array.ForEach(Users, User => Directory.CreateDirectory(Path.Combine(Place, User)));
        }
        Admin.Initialize(new AuthenticationConfig { UserID = AdminEmail, IsAdminUser = true, RootFolder = Place, ServiceUrl = Place }).Authenticate();
        UserDirectory?.SetAuthenticator(Admin);
        UserDirectory?.Write(Users.Select(User => new UserItem { ID = User, PrimaryEmail = User }).ToList());
        return Facade.Initialize(Admin);
    }
}
