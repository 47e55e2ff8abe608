/*
 * Binds the shared user-service logic to the file-system email, document, calendar and contact
 * providers and adds no members of its own.
 */
namespace PrinoVex.Web.ProviderFacade
{
    using System.Runtime.CompilerServices;

    public class FilesystemUserService : UserServices<PrinoVex.Web.FileSystem.EmailProvider,
                                            PrinoVex.Web.FileSystem.DocumentProvider,
                                            PrinoVex.Web.FileSystem.CalendarProvider,
                                            PrinoVex.Web.FileSystem.ContactProvider>
    {
    }
}
