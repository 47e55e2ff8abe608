/*
 * Talks to a REST host through one shared HttpClient, blocking on each call. The authenticator
 * posts the user ID to ServiceUrl + TokenPath and keeps the returned access_token; a provider then
 * builds each URL from the same ServiceUrl, its path with {0} replaced by the config's UserID, and
 * a suffix, and sends the token as a Bearer header.
 */
namespace PrinoVex.Web.Common
{
    using System.Net;
    using System.Net.Http.Headers;
    using System.Net.Http.Json;
    using System.Text.Json;

    public abstract class RestAuthenticator : IAuthenticator
    {
        internal static readonly HttpClient Client = new HttpClient();
        private string TokenPath;

        public AuthenticationConfig AuthenticationConfig { get; private set; }
        public string AccessToken { get; private set; }

        protected RestAuthenticator(string TokenPath)
        {
            this.TokenPath = TokenPath;
        }

        public IAuthenticator Initialize(AuthenticationConfig AuthenticationConfig)
        {
            this.AuthenticationConfig = AuthenticationConfig;
            return this;
        }

        public IAuthenticator Authenticate()
        {
            Dictionary<string, string> Form = new Dictionary<string, string> { ["subject"] = AuthenticationConfig.UserID };
            // ServiceUrl is joined without a separator, so it has to end in '/'; the subject is
            // the only form field sent.
            HttpResponseMessage Response = Client.PostAsync(AuthenticationConfig.ServiceUrl + TokenPath, new FormUrlEncodedContent(Form)).Result;
            // A non-success status throws HttpRequestException here.
            AccessToken = JsonDocument.Parse(Response.EnsureSuccessStatusCode().Content.ReadAsStream()).RootElement.GetProperty("access_token").GetString();
            return this;
        }
    }

    public class RestProvider<T>(string ItemPath, string FolderPath) : ItemProvider<T>(ItemPath, FolderPath) where T : ProviderItem
    {
        protected override TItem Load<TItem>(string RelativePath, ProviderSelect ProviderSelect)
        {
            return Send<TItem>(HttpMethod.Get, RelativePath, "/" + ProviderSelect.ID + "?" + Fields(ProviderSelect.SelectionFields), null);
        }

        protected override List<TItem> List<TItem>(string RelativePath, ProviderQuery ProviderQuery, int Skip)
        {
            // A null FolderID is sent as an empty value, e.g. ?folderID=&skip=2&top=2&.
            string Query = $"?folderID={Uri.EscapeDataString(ProviderQuery.FolderID ?? "")}&skip={Skip}&top={ProviderQuery.PageSize}&";
            return Send<List<TItem>>(HttpMethod.Get, RelativePath, Query + Fields(ProviderQuery.SelectionFields), null);
        }

        protected override TItem Save<TItem>(string RelativePath, TItem Item)
        {
            return Send<TItem>(HttpMethod.Post, RelativePath, "", Item);
        }

        private static string Fields(string[] SelectionFields)
        {
            return SelectionFields == null ? "" : "fields=" + Uri.EscapeDataString(string.Join(",", SelectionFields));
        }

        private TItem Send<TItem>(HttpMethod Method, string RelativePath, string Suffix, object Body)
        {
            // The authenticator must be a RestAuthenticator set through SetAuthenticator, and the
            // token it holds is the one sent.
            RestAuthenticator Auth = (RestAuthenticator)Authenticator;
            // E.g. 'gmail/v1/users/{0}/messages' with UserID a@x becomes ServiceUrl +
            // 'gmail/v1/users/a@x/messages' + Suffix.
            HttpRequestMessage Request = new HttpRequestMessage(Method, Auth.AuthenticationConfig.ServiceUrl + string.Format(RelativePath, Auth.AuthenticationConfig.UserID) + Suffix);
            Request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", Auth.AccessToken);
            Request.Content = Body == null ? null : JsonContent.Create(Body, options: JsonSerializerOptions.Web);
            HttpResponseMessage Response = RestAuthenticator.Client.Send(Request);
            // 404 yields default, so a missing item reads as null; any other failure status
            // throws. Bodies use the Web options, with camelCase names.
            return Response.StatusCode == HttpStatusCode.NotFound ? default : JsonSerializer.Deserialize<TItem>(Response.EnsureSuccessStatusCode().Content.ReadAsStream(), JsonSerializerOptions.Web);
        }
    }
}
