/*
 * Binds the shared user-service logic to the Microsoft email, document, calendar and contact
 * providers.
 */
namespace PrinoVex.Web.ProviderFacade
{

    using System.Runtime.CompilerServices;

    public class MicrosoftUserService : UserServices<PrinoVex.Web.SysMicrosoft.EmailProvider, PrinoVex.Web.SysMicrosoft.DocumentProvider,
                PrinoVex.Web.SysMicrosoft.CalendarProvider, PrinoVex.Web.SysMicrosoft.ContactProvider>
    {
    }
}
