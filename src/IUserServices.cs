/*
 * Contract for one user's access to a provider's email, documents, calendars and contacts. Each
 * kind has its own authenticator setter, single and paged reads, single and batch writes, and
 * folder operations.
 */
namespace PrinoVex.Web.ProviderFacade
{
    using PrinoVex.Web.Common;
    using System.Collections.Generic;

    public interface IUserServices
    {
        string UserEmailID { get; }
        IAuthenticator Authenticator { get; }
        /// <summary>
        /// In UserServices, Initialize records the authenticator and its config's UserID, then
        /// gives the authenticator to all four providers; the per-kind setters later replace one
        /// provider's authenticator without changing these properties.
        /// </summary>
        IUserServices Initialize(IAuthenticator Authenticator);
        void SetEmailAuthenticator(IAuthenticator Authenticator);
        EmailItem ReadEmail(ProviderSelect ProviderSelect);
        IPageIterator<EmailItem> ReadEmails(ProviderQuery ProviderQuery);
        EmailItem Write(EmailItem EmailItem);
        /// <summary>
        /// Write is overloaded by item type, so passing an EmailItem or a list of them picks the
        /// email provider; the other kinds are chosen the same way.
        /// </summary>
        Dictionary<string, EmailItem> Write(List<EmailItem> EmailItems);
        FolderItem ReadEmailFolder(ProviderSelect ProviderSelect);
        IPageIterator<FolderItem> ReadEmailFolder(ProviderQuery ProviderQuery);
        FolderItem WriteEmailFolder(FolderItem FolderItem);
        void SetDocumentAuthenticator(IAuthenticator Authenticator);
        DocumentItem ReadDocument(ProviderSelect ProviderSelect);
        IPageIterator<DocumentItem> ReadDocuments(ProviderQuery ProviderQuery);
        DocumentItem Write(DocumentItem DocumentItem);
        Dictionary<string, DocumentItem> Write(List<DocumentItem> DocumentItems);
        FolderItem ReadDocumentFolder(ProviderSelect ProviderSelect);
        IPageIterator<FolderItem> ReadDocumentFolder(ProviderQuery ProviderQuery);
        FolderItem WriteDocumentFolder(FolderItem FolderItem);
        /// <summary>
        /// ChunkData is passed by ref, so any change the document provider makes to it comes back
        /// to the caller along with the bool result.
        /// </summary>
        bool WriteDocumentChunk(DocumentItem DocumentItem, ref ChunkData ChunkData);
        bool ReadDocumentChunk(DocumentItem DocumentItem, ref ChunkData ChunkData);
        void SetCalendarAuthenticator(IAuthenticator Authenticator);
        CalendarItem ReadCalendar(ProviderSelect ProviderSelect);
        IPageIterator<CalendarItem> ReadCalendars(ProviderQuery ProviderQuery);
        CalendarItem Write(CalendarItem CalendarItem);
        Dictionary<string, CalendarItem> Write(List<CalendarItem> CalendarItems);
        FolderItem ReadCalendarFolder(ProviderSelect ProviderSelect);
        IPageIterator<FolderItem> ReadCalendarFolder(ProviderQuery ProviderQuery);
        FolderItem WriteCalendarFolder(FolderItem FolderItem);
        void SetContactAuthenticator(IAuthenticator Authenticator);
        ContactItem ReadContact(ProviderSelect ProviderSelect);
        /// <summary>
        /// The paged contact read shares the name ReadContact with the single read, and the
        /// argument type picks the overload.
        /// </summary>
        IPageIterator<ContactItem> ReadContact(ProviderQuery ProviderQuery);
        ContactItem Write(ContactItem ContactItem);
        Dictionary<string, ContactItem> Write(List<ContactItem> ContactItems);
        FolderItem ReadContactFolder(ProviderSelect ProviderSelect);
        IPageIterator<FolderItem> ReadContactFolder(ProviderQuery ProviderQuery);
        FolderItem WriteContactFolder(FolderItem FolderItem);
    }
}
