/*
 * Points the REST authenticator and providers at Microsoft-style paths, where {0} takes the
 * config's UserID; the user provider has no folder path and reads usage as a sub-item of the user.
 */
namespace PrinoVex.Web.SysMicrosoft
{
    using PrinoVex.Web.Common;

    public class Authenticator() : RestAuthenticator("common/oauth2/v2.0/token")
    {
    }

    public class UserProvider() : RestProvider<UserItem>("v1.0/users", null), IUserProvider<UserItem>
    {
        public UserMetaData GetUserMetaData(UserItem UserItem)
        {
            // E.g. user a@x loads ServiceUrl + 'v1.0/users/a@x/usage?' as UserMetaData.
            return Load<UserMetaData>(ItemPath, new ProviderSelect { ID = UserItem.ID + "/usage" });
        }
    }

    public class EmailProvider() : RestProvider<EmailItem>("v1.0/users/{0}/messages", "v1.0/users/{0}/mailFolders"), IEmailProvider<EmailItem>
    {
    }

    public class DocumentProvider() : RestProvider<DocumentItem>("v1.0/users/{0}/drive/items", "v1.0/users/{0}/drive/folders"), IDocumentProvider<DocumentItem>
    {
    }

    public class CalendarProvider() : RestProvider<CalendarItem>("v1.0/users/{0}/events", "v1.0/users/{0}/calendars"), ICalendarProvider<CalendarItem>
    {
    }

    public class ContactProvider() : RestProvider<ContactItem>("v1.0/users/{0}/contacts", "v1.0/users/{0}/contactFolders"), IContactProvider<ContactItem>
    {
    }
}
