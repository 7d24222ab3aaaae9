/*
 * Loads a two-level course catalog from the database: big-class rows from one table, and
 * small-class rows from another that point back to a big class by id. GetCatalog builds an unnamed
 * root Catalog whose Children are the big classes, then runs one further query per big class to
 * fill that class's own Children with its small classes. Both lists are keyed by id.
 */
using System;
using System.Collections.Generic;
using MelleLin.Misc;
using MelleLin.Data;
using System.Data;

namespace MelleLin.DBService
{
    public static class TCatalog
    {
        public static readonly string TableName_BigClass            = "X_CourseBigClass";
        public static readonly string c_BigClass_CourseBigClassID   = "CourseBigClassID";
        public static readonly string c_BigClass_BigClassName       = "BigClassName";

        public static readonly string TableName_SmallClass          = "X_CourseSmallClass";
        public static readonly string c_SmallClass_CourseSmallClassID   = "CourseSmallClassID";
        public static readonly string c_SmallClass_SmallClassName       = "SmallClassName";
        public static readonly string c_SmallClass_BigClassID           = "BigClassID";


        /// <summary>
        /// Reads every big-class row's id and name. Rows are stored with the indexer rather than
        /// Add, so a repeated id keeps the last row read instead of throwing. An empty table yields
        /// an empty dictionary, never null.
        /// </summary>
        public static void GetBigClassList(out Dictionary<long, Catalog> bigClassList) 
        {
            bigClassList = new Dictionary<long, Catalog>();
            SelectStringBuilder select = new SelectStringBuilder();
            select.TableName = TableName_BigClass;
            select.SELECT_ADD(c_BigClass_CourseBigClassID);
            select.SELECT_ADD(c_BigClass_BigClassName);
            DataTable dt = select.Run();
            foreach (DataRow dr in dt.Rows)
            {
                long id = ConvertEx.ToLong(dr[c_BigClass_CourseBigClassID]);
                string name = Convert.ToString(dr[c_BigClass_BigClassName]);
                bigClassList[id] = new Catalog(id, name);
            }
        }

        /// <summary>
        /// Same shape as GetBigClassList, but only selects small-class rows whose BigClassID column
        /// equals bigClassID, passed through WHERE_ADD. An id with no matching rows gives an empty
        /// dictionary.
        /// </summary>
        public static void GetSmallClassList(long bigClassID, out Dictionary<long, Catalog> smallClassList) 
        {
            smallClassList = new Dictionary<long, Catalog>();
            SelectStringBuilder select = new SelectStringBuilder();
            select.TableName = TableName_SmallClass;
            select.SELECT_ADD(c_SmallClass_CourseSmallClassID);
            select.SELECT_ADD(c_SmallClass_SmallClassName);
            select.WHERE_ADD(c_SmallClass_BigClassID, bigClassID);
            DataTable dt = select.Run();
            foreach (DataRow dr in dt.Rows)
            {
                long id = ConvertEx.ToLong(dr[c_SmallClass_CourseSmallClassID]);
                string name = Convert.ToString(dr[c_SmallClass_SmallClassName]);
                smallClassList[id] = new Catalog(id, name);
            }
        }

        public static Catalog GetCatalog()
        {
            Catalog ret = new Catalog();
            // Children is passed as an out argument, so the root's previous Children object is
            // replaced, not merged.
            GetBigClassList(out ret.Children);
            // Assigning it.Children changes each value object, not the ret.Children dictionary, so
            // the enumeration stays valid. With 5 big classes this issues 1 + 5 queries in total.
            foreach (Catalog it in ret.Children.Values)
                GetSmallClassList(it.CatalogID, out it.Children);
            return ret;
        }
    }
}
