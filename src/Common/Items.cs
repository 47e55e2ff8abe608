/*
 * Plain data passed between the facade, providers and authenticators: an authentication config
 * that chains its setters and round-trips through System.Text.Json with default options, the item
 * types, which all share ID and FolderID from ProviderItem, and the cursor and parameter objects
 * used by reads and chunked transfers.
 */
namespace PrinoVex.Web.Common
{
    using System.Text.Json;

    public class AuthenticationConfig
    {
        public string UserID { get; set; }
        public bool IsAdminUser { get; set; }
        public string RootFolder { get; set; }
        public string ServiceUrl { get; set; }

        public AuthenticationConfig SetUserID(string UserID)
        {
            this.UserID = UserID;
            return this;
        }

        public AuthenticationConfig SetIsAdminUser(bool IsAdminUser)
        {
            this.IsAdminUser = IsAdminUser;
            return this;
        }

        public string SerializeToJSonString()
        {
            return JsonSerializer.Serialize(this);
        }

        public static AuthenticationConfig DeserializeFromJSonString(string JSonString)
        {
            return JsonSerializer.Deserialize<AuthenticationConfig>(JSonString);
        }
    }

    public class ProviderItem
    {
        public string ID { get; set; }
        public string FolderID { get; set; }
    }

    public class EmailItem : ProviderItem
    {
        public string From { get; set; }
        public string To { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
    }

    public class DocumentItem : ProviderItem
    {
        public string Name { get; set; }
        public byte[] Content { get; set; }
    }

    public class CalendarItem : ProviderItem
    {
        public string Subject { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
    }

    public class ContactItem : ProviderItem
    {
        public string Name { get; set; }
        public string EmailID { get; set; }
    }

    public class FolderItem : ProviderItem
    {
        public string Name { get; set; }
    }

    public class UserItem : ProviderItem
    {
        public string PrimaryEmail { get; set; }
        public string Name { get; set; }
        public string OrgUnitPath { get; set; }
    }

    public class UserMetaData
    {
        public string UserID { get; set; }
        public int ItemCount { get; set; }
        public long StorageUsed { get; set; }
    }

    public class ChunkData
    {
        /// <summary>
        /// Chunk calls cast this to int before using it as a position.
        /// </summary>
        public long Offset { get; set; }
        /// <summary>
        /// Read only by ReadChunk, as the most bytes one call returns.
        /// </summary>
        public int Length { get; set; }
        public byte[] Data { get; set; }
    }

    public class ProviderSelect
    {
        /// <summary>
        /// A file-system ID becomes the file name; a REST ID is appended to the item path, as in
        /// a@x/usage.
        /// </summary>
        public string ID { get; set; }
        /// <summary>
        /// Ignored by the file-system provider; REST sends them joined by commas as a fields
        /// parameter.
        /// </summary>
        public string[] SelectionFields { get; set; }
    }

    public class ProviderQuery
    {
        /// <summary>
        /// Null or empty selects items in all folders.
        /// </summary>
        public string FolderID { get; set; }
        public int PageSize { get; set; } = 100;
        public string[] SelectionFields { get; set; }
    }
}
