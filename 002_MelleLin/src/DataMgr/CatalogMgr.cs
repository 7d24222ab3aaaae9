/*
 * Holds the single in-memory Catalog and persists it as an encrypted NetworkPackage in a file
 * named Catalog beside the executable. The static constructor loads that file on first use of the
 * class, and Save writes the current Catalog back to it. Failures in both directions are logged,
 * not thrown.
 */
using System;
using MelleLin.Data;
using MelleLin.Misc;
using System.IO;

namespace MelleLin.DataMgr
{
    public static class CatalogMgr
    {
        private static readonly string FileName;
        static CatalogMgr()
        {
            FileName = System.Windows.Forms.Application.StartupPath + "\\Catalog";
            if (!File.Exists(FileName))
            {
                // With no file, Catalog stays null until someone assigns it.
                return;
            }
            try
            {
                Data.NetworkPackage np = new Data.NetworkPackage(File.ReadAllBytes(FileName));
                np.Decrypt();
                // Catalog is assigned before reading, so a read that fails partway leaves a partly
                // filled object rather than null.
                Catalog = new Catalog();
                Catalog.ReadFromNetworkPackage(np);
            }
            catch (Exception ex)
            {
                Logger.Write(ex);
            }
        }

        /// <summary>
        /// This null initializer runs before the static constructor body, so a catalog loaded there
        /// is not overwritten.
        /// </summary>
        private static Catalog _catalog = null;
        public static Catalog Catalog
        {
            get { return CatalogMgr._catalog; }
            set { CatalogMgr._catalog = value; }
        }


        public static void Save()
        {
            try
            {
                Data.NetworkPackage np = new Data.NetworkPackage();
                // A null Catalog throws here, and the exception is caught and logged like any
                // write failure.
                Catalog.WriteToNetworkPackage(np);
                np.Encrypt();
                File.WriteAllBytes(FileName, np.Data);
            }
            catch (Exception ex)
            {
                Logger.Write(ex);
            }
        }
    }
}
