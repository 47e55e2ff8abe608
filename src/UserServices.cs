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
        /// Identity and authenticator are set only inside this class.
        /// </summary>
        public string UserEmailID { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]private set; }
        public IAuthenticator Authenticator { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]private set; }

        private TMailProvider EmailProviderInstance { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }
        private TDocumentProvider DocumentProviderInstance { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }
        private TCalendarProvider CalendarProviderInstance { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }
        private TContactProvider ContactProviderInstance { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }

        /// <summary>
        /// Builds one provider of each kind per service instance through the new() constraints, so
        /// each user service has its own providers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public UserServices()
        {
            EmailProviderInstance = new TMailProvider();
            DocumentProviderInstance = new TDocumentProvider();
            CalendarProviderInstance = new TCalendarProvider();
            ContactProviderInstance = new TContactProvider();
        }

        #region Email
        /// <summary>
        /// Selection fields for each item kind stay null until a caller sets them.
        /// </summary>
        public string[] EmailIdSelectionFields { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }
        public string[] EmailSelectionFields { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }
        #endregion

        #region Document
        public string[] DocumentIdSelectionFields { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }
        public string[] DocumentSelectionFields { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }

        /// <summary>
        /// ChunkData is passed by ref so the provider can update it; the returned bool is the
        /// provider's result unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool WriteDocumentChunk(DocumentItem DocumentItem, ref ChunkData ChunkData)
        {
            return DocumentProviderInstance.WriteChunk(DocumentItem, ref ChunkData);
        }

        /// <summary>
        /// Reads one chunk into ChunkData through the document provider; ChunkData is passed by ref
        /// for the same reason as in the write.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ReadDocumentChunk(DocumentItem DocumentItem, ref ChunkData ChunkData)
        {
            return DocumentProviderInstance.ReadChunk(DocumentItem, ref ChunkData);
        }
        #endregion

        #region Calendar
        public string[] CalendarIdSelectionFields { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }
        public string[] CalendarSelectionFields { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }
        #endregion

        #region Contact
        public string[] ContactIdSelectionFields { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }
        public string[] ContactSelectionFields { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }
        #endregion
    }
}
