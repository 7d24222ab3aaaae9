/*
 * Holds a tree of catalog nodes, each with an ID, a display name and children keyed by long, and
 * copies the whole tree to and from a NetworkPackage. Writing and reading both walk the tree
 * depth-first with an explicit stack rather than recursion. Each node goes out as ID, name and
 * child count, followed, for each child, by its key and then that child's full record, so the
 * reader must consume the same pre-order layout.
 */
using System;
using System.Collections.Generic;

namespace MelleLin.Data
{
    /// <summary>
    /// 资源库目录结构
    /// </summary>
    [Serializable]
    public class Catalog:INetworkPackageSupport
    {
        public long CatalogID;//唯一编号
        public string CatalogName;//显示名
        /// <summary>
        /// The dictionary key is written separately from the child's CatalogID, so the two need not
        /// match.
        /// </summary>
        public Dictionary<long,Catalog>Children=new Dictionary<long,Catalog> ();//子目录
        public Catalog()
        {
        }
        public Catalog(long catalogID, string catalogName)
        {
            this.CatalogID = catalogID;
            this.CatalogName = catalogName;
        }
        public override string ToString()
        {
            return this.CatalogName;
        }
        #region INetworkPackageSupport 成员

        public void WriteToNetworkPackage(NetworkPackage package)
        {
            // Each stack entry enumerates one node's children; the top entry belongs to the node
            // whose children are being emitted now.
            Stack<IEnumerator<KeyValuePair<long, Catalog>>> pending = new Stack<IEnumerator<KeyValuePair<long, Catalog>>>();
            pending.Push(WriteNodeHeader(package, this));
            while (pending.Count > 0)
            {
                IEnumerator<KeyValuePair<long, Catalog>> e = pending.Peek();
                if (!e.MoveNext())
                {
                    e.Dispose();
                    pending.Pop();
                    continue;
                }
                package.Write(e.Current.Key);
                // Writing the key and then pushing the child's enumerator puts the child's whole
                // subtree on the wire before the next sibling's key.
                pending.Push(WriteNodeHeader(package, e.Current.Value));
            }
        }

        private static IEnumerator<KeyValuePair<long, Catalog>> WriteNodeHeader(NetworkPackage package, Catalog cat)
        {
            package.Write(cat.CatalogID);
            package.Write(cat.CatalogName);
            package.Write(cat.Children.Count);
            // The count precedes the children so the reader knows how many key and child records
            // follow.
            return cat.Children.GetEnumerator();
        }

        public void ReadFromNetworkPackage(NetworkPackage package)
        {
            // Each entry pairs a node with how many of its children remain to be read. Example:
            // root with count 2 is popped and pushed back with 1, then its first child is read and
            // pushed on top, so that child's subtree is consumed before the root's second key.
            Stack<KeyValuePair<Catalog, int>> pending = new Stack<KeyValuePair<Catalog, int>>();
            pending.Push(new KeyValuePair<Catalog, int>(this, ReadNodeHeader(package, this)));
            while (pending.Count > 0)
            {
                KeyValuePair<Catalog, int> top = pending.Pop();
                if (top.Value <= 0)
                    continue;
                pending.Push(new KeyValuePair<Catalog, int>(top.Key, top.Value - 1));
                long key = 0;
                package.Read(out key);
                Catalog cat = new Catalog();
                int childCount = ReadNodeHeader(package, cat);
                // Indexer assignment rather than Add, so a repeated key replaces the earlier child
                // without throwing.
                top.Key.Children[key] = cat;
                pending.Push(new KeyValuePair<Catalog, int>(cat, childCount));
            }
        }

        private static int ReadNodeHeader(NetworkPackage package, Catalog cat)
        {
            package.Read(out cat.CatalogID);
            package.Read(out cat.CatalogName);
            int count = 0;
            package.Read(out count);
            return count;
        }

        #endregion
    }
}
