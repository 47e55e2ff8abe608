/*
 * Shared per-user service that holds one provider each for email, documents, calendars and
 * contacts, chosen by the four type arguments and created in the constructor. Initialize must be
 * called before use: it records the authenticator and its UserID and passes the authenticator to
 * all four providers. Every read, write, folder and chunk call goes unchanged to the matching
 * provider, except that single and paged item reads first fill in default selection fields when
 * none are given.
 */
namespace PrinoVex.Web.ProviderFacade
{
    using PrinoVex.Web.Common;
    using System.Runtime.CompilerServices;
    using SMI=PrinoVex.Web.SysMicrosoft;
    using FSYST=PrinoVex.Web.FileSystem;

    public abstract partial class UserServices<TMailProvider, TDocumentProvider, TCalendarProvider, TContactProvider> : IUserServices
        where TMailProvider : IEmailProvider<EmailItem>, new()
        where TDocumentProvider : IDocumentProvider<DocumentItem>, new()
        where TCalendarProvider : ICalendarProvider<CalendarItem>, new()
        where TContactProvider : IContactProvider<ContactItem>, new()
    {
        /// <summary>
        /// Initialize is the only place that sets this; it is null on a new instance until then.
        /// </summary>
        public string UserEmailID { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]private set; }
        public IAuthenticator Authenticator { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]private set; }

        /// <summary>
        /// There is one provider instance per kind, created once in the constructor and kept for
        /// the life of this object; Initialize and the authenticator setters change only their
        /// authenticators.
        /// </summary>
        private TMailProvider EmailProviderInstance { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }
        private TDocumentProvider DocumentProviderInstance { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }
        private TCalendarProvider CalendarProviderInstance { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }
        private TContactProvider ContactProviderInstance { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UserServices()
        {
            EmailProviderInstance = new TMailProvider();
            DocumentProviderInstance = new TDocumentProvider();
            CalendarProviderInstance = new TCalendarProvider();
            ContactProviderInstance = new TContactProvider();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IUserServices Initialize(IAuthenticator Authenticator)
        {
            this.Authenticator = Authenticator;
            // This throws if the authenticator is null, which happens before any provider is
            // touched; all four providers are left unchanged, although Authenticator has already
            // been set.
            UserEmailID = Authenticator.AuthenticationConfig.UserID;
            // All four providers get the same authenticator; replacing one later through its
            // setter leaves the other three and the Authenticator property unchanged.
            SetEmailAuthenticator(Authenticator);
            SetDocumentAuthenticator(Authenticator);
            SetCalendarAuthenticator(Authenticator);
            SetContactAuthenticator(Authenticator);
            return this;
        }

        #region Email
        /// <summary>
        /// These are the defaults for email reads. Nothing here sets them, so they stay null unless
        /// a caller or subclass assigns them, and a null default leaves the request's selection
        /// null.
        /// </summary>
        public string[] EmailIdSelectionFields { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }
        public string[] EmailSelectionFields { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetEmailAuthenticator(IAuthenticator Authenticator)
        {
            // Only the email provider's authenticator is replaced.
            EmailProviderInstance.SetAuthenticator(Authenticator);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EmailItem ReadEmail(ProviderSelect ProviderSelect)
        {
            // Only a null SelectionFields is replaced; an empty array supplied by the caller is
            // kept and passed on as it is.
            ProviderSelect.SelectionFields ??= EmailIdSelectionFields;
            return EmailProviderInstance.Read(ProviderSelect);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IPageIterator<EmailItem> ReadEmails(ProviderQuery ProviderQuery)
        {
            ProviderQuery.SelectionFields ??= EmailSelectionFields;
            return EmailProviderInstance.Read(ProviderQuery);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EmailItem Write(EmailItem EmailItem)
        {
            // This overload is picked by the EmailItem argument type, and the result is whatever
            // the email provider returns.
            return EmailProviderInstance.Write(EmailItem);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Dictionary<string, EmailItem> Write(List<EmailItem> EmailItems)
        {
            // The returned dictionary comes straight from the email provider, which defines its
            // keys.
            return EmailProviderInstance.Write(EmailItems);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FolderItem ReadEmailFolder(ProviderSelect ProviderSelect)
        {
            // Folder reads apply no default selection fields; the select or query goes to the
            // provider as received.
            return EmailProviderInstance.ReadFolder(ProviderSelect);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IPageIterator<FolderItem> ReadEmailFolder(ProviderQuery ProviderQuery)
        {
            return EmailProviderInstance.ReadFolder(ProviderQuery);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FolderItem WriteEmailFolder(FolderItem FolderItem)
        {
            return EmailProviderInstance.WriteFolder(FolderItem);
        }
        #endregion

        #region Document
        /// <summary>
        /// These document read defaults are used the same way as the email ones and are also null
        /// until assigned.
        /// </summary>
        public string[] DocumentIdSelectionFields { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }
        public string[] DocumentSelectionFields { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetDocumentAuthenticator(IAuthenticator Authenticator)
        {
            // Only the document provider's authenticator is replaced.
            DocumentProviderInstance.SetAuthenticator(Authenticator);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DocumentItem ReadDocument(ProviderSelect ProviderSelect)
        {
            // The rule is the same as for email: a null selection gets the default, and an empty
            // one is kept.
            ProviderSelect.SelectionFields ??= DocumentIdSelectionFields;
            return DocumentProviderInstance.Read(ProviderSelect);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IPageIterator<DocumentItem> ReadDocuments(ProviderQuery ProviderQuery)
        {
            ProviderQuery.SelectionFields ??= DocumentSelectionFields;
            return DocumentProviderInstance.Read(ProviderQuery);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DocumentItem Write(DocumentItem DocumentItem)
        {
            // Single and batch document writes go straight to the document provider with no extra
            // checks.
            return DocumentProviderInstance.Write(DocumentItem);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Dictionary<string, DocumentItem> Write(List<DocumentItem> DocumentItems)
        {
            return DocumentProviderInstance.Write(DocumentItems);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FolderItem ReadDocumentFolder(ProviderSelect ProviderSelect)
        {
            return DocumentProviderInstance.ReadFolder(ProviderSelect);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IPageIterator<FolderItem> ReadDocumentFolder(ProviderQuery ProviderQuery)
        {
            // The query overload returns a page iterator of folders, while the select overload
            // returns one folder.
            return DocumentProviderInstance.ReadFolder(ProviderQuery);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FolderItem WriteDocumentFolder(FolderItem FolderItem)
        {
            return DocumentProviderInstance.WriteFolder(FolderItem);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool WriteDocumentChunk(DocumentItem DocumentItem, ref ChunkData ChunkData)
        {
            // ChunkData is passed by ref to the provider, so any change the provider makes to it
            // is visible to the caller; the bool comes from the provider.
            return DocumentProviderInstance.WriteChunk(DocumentItem, ref ChunkData);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ReadDocumentChunk(DocumentItem DocumentItem, ref ChunkData ChunkData)
        {
            // Reading a chunk works the same way: any change the provider makes to the caller's
            // ChunkData comes back through the ref.
            return DocumentProviderInstance.ReadChunk(DocumentItem, ref ChunkData);
        }
        #endregion

        #region Calendar
        /// <summary>
        /// These calendar read defaults are null until assigned and apply only to ReadCalendar and
        /// ReadCalendars.
        /// </summary>
        public string[] CalendarIdSelectionFields { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }
        public string[] CalendarSelectionFields { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetCalendarAuthenticator(IAuthenticator Authenticator)
        {
            // This changes only the calendar provider; the other three providers and the
            // Authenticator property keep their values.
            CalendarProviderInstance.SetAuthenticator(Authenticator);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CalendarItem ReadCalendar(ProviderSelect ProviderSelect)
        {
            // A null selection takes CalendarIdSelectionFields; if that is also null, the request
            // goes on with no selection.
            ProviderSelect.SelectionFields ??= CalendarIdSelectionFields;
            return CalendarProviderInstance.Read(ProviderSelect);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IPageIterator<CalendarItem> ReadCalendars(ProviderQuery ProviderQuery)
        {
            ProviderQuery.SelectionFields ??= CalendarSelectionFields;
            return CalendarProviderInstance.Read(ProviderQuery);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CalendarItem Write(CalendarItem CalendarItem)
        {
            // The calendar write overloads pass the item or list to the calendar provider
            // unchanged.
            return CalendarProviderInstance.Write(CalendarItem);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Dictionary<string, CalendarItem> Write(List<CalendarItem> CalendarItems)
        {
            return CalendarProviderInstance.Write(CalendarItems);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FolderItem ReadCalendarFolder(ProviderSelect ProviderSelect)
        {
            // Calendar folders are read and written through the same provider as calendar items.
            return CalendarProviderInstance.ReadFolder(ProviderSelect);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IPageIterator<FolderItem> ReadCalendarFolder(ProviderQuery ProviderQuery)
        {
            return CalendarProviderInstance.ReadFolder(ProviderQuery);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FolderItem WriteCalendarFolder(FolderItem FolderItem)
        {
            return CalendarProviderInstance.WriteFolder(FolderItem);
        }
        #endregion

        #region Contact
        /// <summary>
        /// These contact read defaults are null until assigned and are applied by both ReadContact
        /// overloads.
        /// </summary>
        public string[] ContactIdSelectionFields { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }
        public string[] ContactSelectionFields { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetContactAuthenticator(IAuthenticator Authenticator)
        {
            // Only the contact provider's authenticator is replaced.
            ContactProviderInstance.SetAuthenticator(Authenticator);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ContactItem ReadContact(ProviderSelect ProviderSelect)
        {
            // For a single contact read, a null selection takes ContactIdSelectionFields.
            ProviderSelect.SelectionFields ??= ContactIdSelectionFields;
            return ContactProviderInstance.Read(ProviderSelect);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IPageIterator<ContactItem> ReadContact(ProviderQuery ProviderQuery)
        {
            // For a paged contact read, a null selection takes ContactSelectionFields instead of
            // the id defaults.
            ProviderQuery.SelectionFields ??= ContactSelectionFields;
            return ContactProviderInstance.Read(ProviderQuery);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ContactItem Write(ContactItem ContactItem)
        {
            // Contact writes go to the contact provider, and the overload is picked by whether one
            // item or a list is passed.
            return ContactProviderInstance.Write(ContactItem);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Dictionary<string, ContactItem> Write(List<ContactItem> ContactItems)
        {
            return ContactProviderInstance.Write(ContactItems);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FolderItem ReadContactFolder(ProviderSelect ProviderSelect)
        {
            return ContactProviderInstance.ReadFolder(ProviderSelect);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IPageIterator<FolderItem> ReadContactFolder(ProviderQuery ProviderQuery)
        {
            // Contact folder reads and writes pass straight to the contact provider with no
            // defaults applied.
            return ContactProviderInstance.ReadFolder(ProviderQuery);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FolderItem WriteContactFolder(FolderItem FolderItem)
        {
            return ContactProviderInstance.WriteFolder(FolderItem);
        }
        #endregion
    }
}
