/*
 * Runs each check against the file system and against both REST kinds, which each get a new
 * Stubs.CloudService on a port the system picks; the file system gets a fresh GUID folder. SignIn
 * creates users c@x, a@x and b@x under admin@x.
 */
namespace PrinoVex.Web.ProviderFacade.Tests
{
    using PrinoVex.Web.Common;
    using Xunit;

    public class FacadeTests
    {
        public static TheoryData<string> Kinds = new TheoryData<string> { "filesystem", "google", "microsoft" };

        private static string NewPlace(string Kind)
        {
            // Port 0 lets the system pick a free port, and the '/' is added because REST URLs are
            // built by plain concatenation.
            return Kind == "filesystem" ? Path.Combine(AppContext.BaseDirectory, "accounts", Guid.NewGuid().ToString())
                : Stubs.CloudService.Start(new[] { "--urls", "http://127.0.0.1:0", "--Logging:LogLevel:Default", "None" }).Urls.First() + "/";
        }

        private static IProviderFacade SignIn(string Kind)
        {
            return Example.SignIn(Kind, NewPlace(Kind), "admin@x", new[] { "c@x", "a@x", "b@x" });
        }

        [Theory, MemberData(nameof(Kinds))]
        public void ExampleRunsEveryJob(string Kind)
        {
            StringWriter Output = new StringWriter();
            Console.SetOut(Output);
            // Runs the example's top-level program with the same arguments and compares all
            // captured console output.
            typeof(Example).Assembly.EntryPoint.Invoke(null, new object[] { new[] { Kind, NewPlace(Kind), "admin@x", "c@x", "a@x", "b@x" } });
            Assert.Equal("Users: a@x 0 items 0 bytes, b@x 0 items 0 bytes\nUsers: c@x 0 items 0 bytes\nInbox: Welcome\nnotes.txt: Written \n"
                + "notes.txt: in two c\nnotes.txt: hunks\nCalendar: Meeting\nContact: Ada\n", Output.ToString());
        }

        [Theory, MemberData(nameof(Kinds))]
        public void ItemsAreListedByFolderPageByPageAndCounted(string Kind)
        {
            IProviderFacade Facade = SignIn(Kind);
            IUserServices Services = Facade.GetUserService("a@x");
            FolderItem Folder = Services.WriteEmailFolder(new FolderItem());
            // Only the folder just written exists, so the unfiltered folder list holds exactly
            // one.
            Assert.Equal(Folder.ID, Assert.Single(Services.ReadEmailFolder(new ProviderQuery()).NextPage()).ID);
            Assert.Equal(2, Services.Write(new List<EmailItem> { new EmailItem { FolderID = Folder.ID, Subject = "In" }, new EmailItem() }).Count);
            // One email is in the folder, so a page size of 1 gives it and then an empty page;
            // without FolderID both emails are listed.
            IPageIterator<EmailItem> Pages = Services.ReadEmails(new ProviderQuery { FolderID = Folder.ID, PageSize = 1 });
            Assert.Equal("In", Services.ReadEmail(new ProviderSelect { ID = Assert.Single(Pages.NextPage()).ID }).Subject);
            Assert.Empty(Pages.NextPage());
            Assert.Equal(2, Services.ReadEmails(new ProviderQuery()).NextPage().Count);
            Assert.Null(Services.ReadEmail(new ProviderSelect { ID = "missing" }));
            Assert.Null(Facade.ReadUser(new ProviderSelect { ID = "d@x" }));
            UserMetaData MetaData = Facade.GetUserMetaData(Facade.ReadUser(new ProviderSelect { ID = "a@x" }));
            // a@x holds one folder and two emails, three items; b@x has written nothing, so zero.
            Assert.Equal((3, true, 0), (MetaData.ItemCount, MetaData.StorageUsed > 0, Facade.GetUserMetaData(new UserItem { ID = "b@x" }).ItemCount));
        }

        [Theory, MemberData(nameof(Kinds))]
        public void UserServiceSignsTheUserInWithACopyOfTheAdminConfig(string Kind)
        {
            IProviderFacade Facade = SignIn(Kind);
            IUserServices Services = Facade.GetUserService("a@x");
            // The REST facade is expected to hand back the same authenticator for the same user,
            // the file system a new one each time.
            Assert.Equal(Kind != "filesystem", Services.Authenticator == Facade.GetUserService("a@x").Authenticator);
            Assert.Equal(("a@x", false, true), (Services.UserEmailID, Services.Authenticator.AuthenticationConfig.IsAdminUser, Facade.Authenticator.AuthenticationConfig.IsAdminUser));
            if (Kind == "filesystem")
            {
                // No d@x folder exists, so the file-system Authenticate throws.
                Assert.Throws<DirectoryNotFoundException>(() => Facade.GetUserService("d@x"));
                return;
            }
            // This authenticator is initialized but never authenticated, so its AccessToken is
            // null, the server answers 401 and EnsureSuccessStatusCode throws.
            Services.SetEmailAuthenticator(new Google.Authenticator().Initialize(Services.Authenticator.AuthenticationConfig));
            Assert.Throws<HttpRequestException>(() => Services.ReadEmails(new ProviderQuery()).NextPage());
        }
    }
}
