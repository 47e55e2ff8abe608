// Stand-in for the Google and Microsoft services, which can't be reached here: tokens and JSON items in memory.
namespace PrinoVex.Web.Stubs
{
    using System.Collections.Concurrent;
    using System.Text.Json.Nodes;

    public static class CloudService
    {
        public static WebApplication Start(string[] Args)
        {
            WebApplication App = WebApplication.CreateBuilder(Args).Build();
            ConcurrentBag<string> Tokens = new ConcurrentBag<string>();
            ConcurrentDictionary<string, JsonObject> Items = new ConcurrentDictionary<string, JsonObject>();
            App.Run(async Context =>
            {
                HttpRequest Request = Context.Request;
                string Path = Request.Path.Value.Trim('/');
                string FolderID = Request.Query["folderID"];
                object Answer = null;
                // Any POST to a path ending in /token gets a new token here with no credential or
                // grant check, unlike the Google and Microsoft token endpoints, which reject
                // requests lacking client credentials.
                if (Request.Method == "POST" && Path.EndsWith("/token"))
                {
                    string Token = Guid.NewGuid().ToString();
                    Tokens.Add(Token);
                    Answer = new { access_token = Token };
                }
                else if (!Tokens.Contains(Request.Headers.Authorization.ToString().Replace("Bearer ", "")))
                {
                    Context.Response.StatusCode = 401;
                    return;
                }
                else if (Request.Method == "POST")
                {
                    JsonObject Item = await Request.ReadFromJsonAsync<JsonObject>();
                    Item["id"] ??= Guid.NewGuid().ToString();
                    Answer = Items[Path + "/" + Item["id"]] = Item;
                }
                else if (FolderID != null)
                {
                    Answer = Items.Where(Pair => Pair.Key == Path + "/" + Pair.Value["id"] && (FolderID == "" || (string)Pair.Value["folderID"] == FolderID))
                        .OrderBy(Pair => Pair.Key, StringComparer.Ordinal).Skip(int.Parse(Request.Query["skip"])).Take(int.Parse(Request.Query["top"])).Select(Pair => Pair.Value);
                }
                else if (Path.EndsWith("/usage"))
                {
                    string UserID = Path.Split('/')[^2];
                    int[] Sizes = Items.Where(Pair => Pair.Key.Contains("/" + UserID + "/")).Select(Pair => Pair.Value.ToJsonString().Length).ToArray();
                    Answer = new { UserID, ItemCount = Sizes.Length, StorageUsed = Sizes.Sum() };
                }
                else
                {
                    Answer = Items.TryGetValue(Path, out JsonObject Item) ? Item : null;
                }
                Context.Response.StatusCode = Answer == null ? 404 : 200;
                await Context.Response.WriteAsJsonAsync(Answer);
            });
            App.StartAsync().Wait();
            return App;
        }
    }
}
