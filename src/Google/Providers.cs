/*
 * Points the REST authenticator and providers at Google-style paths, where {0} takes the config's
 * UserID; the user provider has no folder path and reads usage as a sub-item of the user.
 */
namespace PrinoVex.Web.Google
{
    using PrinoVex.Web.Common;

    public class Authenticator() : RestAuthenticator("oauth2/v4/token")
    {
    }

    public class UserProvider() : RestProvider<UserItem>("admin/directory/v1/users", null), IUserProvider<UserItem>
    {
        public UserMetaData GetUserMetaData(UserItem UserItem)
        {
            // E.g. user a@x loads ServiceUrl + 'admin/directory/v1/users/a@x/usage?' as
            // UserMetaData.
            return Load<UserMetaData>(ItemPath, new ProviderSelect { ID = UserItem.ID + "/usage" });
        }
    }

    public class EmailProvider() : RestProvider<EmailItem>("gmail/v1/users/{0}/messages", "gmail/v1/users/{0}/labels"), IEmailProvider<EmailItem>
    {
    }

    public class DocumentProvider() : RestProvider<DocumentItem>("drive/v3/users/{0}/files", "drive/v3/users/{0}/folders"), IDocumentProvider<DocumentItem>
    {
    }

    public class CalendarProvider() : RestProvider<CalendarItem>("calendar/v3/calendars/{0}/events", "calendar/v3/users/{0}/calendarList"), ICalendarProvider<CalendarItem>
    {
    }

    public class ContactProvider() : RestProvider<ContactItem>("people/v1/people/{0}/connections", "people/v1/people/{0}/contactGroups"), IContactProvider<ContactItem>
    {
    }
}
