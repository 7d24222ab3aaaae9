/*
 * Exposes a map from item names to save paths and a setter for one entry.
 */
using System;
using System.Collections.Generic;

namespace MelleLin.DataMgr
{
    public interface IFileShareMgr
    {
        Dictionary<String, string> FileSavePath { get; }
        void SetSavePath(string itemName, string itemSavePath);
    }


}
