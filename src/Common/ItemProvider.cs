/*
 * Implements every item and folder operation once over three storage hooks, Load, List and Save,
 * which each backend supplies; items live under ItemPath and folders under FolderPath. Paged reads
 * give a PageIterator a callback that takes the running skip count. SetAuthenticator has to run
 * before any other call, since the hooks read the authenticator.
 */
namespace PrinoVex.Web.Common
{
    /// <summary>
    /// An empty page means there are no more.
    /// </summary>
    public interface IPageIterator<T>
    {
        List<T> NextPage();
    }

    public class PageIterator<T> : IPageIterator<T>
    {
        private Func<int, List<T>> ReadPage;
        private int Skip;

        public PageIterator(Func<int, List<T>> ReadPage)
        {
            this.ReadPage = ReadPage;
        }

        public List<T> NextPage()
        {
            // Every call queries anew from Skip; 3 items in pages of 2 give skips 0, 2 and 3, the
            // last returning empty, and calls after that repeat skip 3.
            List<T> Page = ReadPage(Skip);
            Skip += Page.Count;
            return Page;
        }
    }

    public abstract class ItemProvider<T> : IItemProvider<T> where T : ProviderItem
    {
        protected IAuthenticator Authenticator;
        protected string ItemPath;
        private string FolderPath;

        protected ItemProvider(string ItemPath, string FolderPath)
        {
            this.ItemPath = ItemPath;
            this.FolderPath = FolderPath;
        }

        public void SetAuthenticator(IAuthenticator Authenticator)
        {
            this.Authenticator = Authenticator;
        }

        public T Read(ProviderSelect ProviderSelect)
        {
            return Load<T>(ItemPath, ProviderSelect);
        }

        public IPageIterator<T> Read(ProviderQuery ProviderQuery)
        {
            // The lambda holds the ProviderQuery object itself, so changing it after this call
            // changes later pages.
            return new PageIterator<T>(Skip => List<T>(ItemPath, ProviderQuery, Skip));
        }

        public T Write(T Item)
        {
            return Save(ItemPath, Item);
        }

        public Dictionary<string, T> Write(List<T> Items)
        {
            // ToDictionary throws if two written items end up with the same ID.
            return Items.Select(Write).ToDictionary(Item => Item.ID);
        }

        public FolderItem ReadFolder(ProviderSelect ProviderSelect)
        {
            return Load<FolderItem>(FolderPath, ProviderSelect);
        }

        public IPageIterator<FolderItem> ReadFolder(ProviderQuery ProviderQuery)
        {
            return new PageIterator<FolderItem>(Skip => List<FolderItem>(FolderPath, ProviderQuery, Skip));
        }

        public FolderItem WriteFolder(FolderItem FolderItem)
        {
            return Save(FolderPath, FolderItem);
        }

        public bool WriteChunk(T Item, ref ChunkData ChunkData)
        {
            DocumentItem Document = Load<DocumentItem>(ItemPath, new ProviderSelect { ID = Item.ID });
            byte[] Content = Document.Content ?? [];
            // Grows the buffer to cover Offset + Data.Length and never shrinks it: 11 bytes plus
            // 10 written at 11 give 21; writing past the end leaves zero bytes in the gap.
            Array.Resize(ref Content, Math.Max(Content.Length, (int)ChunkData.Offset + ChunkData.Data.Length));
            ChunkData.Data.CopyTo(Content, ChunkData.Offset);
            Document.Content = Content;
            Save(ItemPath, Document);
            ChunkData.Offset += ChunkData.Data.Length;
            return true;
        }

        public bool ReadChunk(T Item, ref ChunkData ChunkData)
        {
            byte[] Content = Load<DocumentItem>(ItemPath, new ProviderSelect { ID = Item.ID }).Content ?? [];
            // Returns false once no bytes remain past Offset, which ends a read loop; a Length of
            // 0 returns false at once.
            ChunkData.Data = Content.Skip((int)ChunkData.Offset).Take(ChunkData.Length).ToArray();
            ChunkData.Offset += ChunkData.Data.Length;
            return ChunkData.Data.Length > 0;
        }

        protected abstract TItem Load<TItem>(string RelativePath, ProviderSelect ProviderSelect);
        protected abstract List<TItem> List<TItem>(string RelativePath, ProviderQuery ProviderQuery, int Skip) where TItem : ProviderItem;
        protected abstract TItem Save<TItem>(string RelativePath, TItem Item) where TItem : ProviderItem;
    }
}
