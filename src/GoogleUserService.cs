/*
 * Binds the shared user-service logic to the Google email, document, calendar and contact
 * providers.
 */
namespace PrinoVex.Web.ProviderFacade
{

    using System.Runtime.CompilerServices;

    public class GoogleUserService : UserServices<PrinoVex.Web.Google.EmailProvider, PrinoVex.Web.Google.DocumentProvider,
                PrinoVex.Web.Google.CalendarProvider, PrinoVex.Web.Google.ContactProvider>
    {
    }
}
