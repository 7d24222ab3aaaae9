/*
 * Maps Institude objects to and from rows of X_Institude through the insert, update and select
 * string builders. The static column-name fields are shared by every write and by
 * InstitudeInfoFromDataRow, so a column name is changed in one place. Teachers lives in a single
 * text column: ConvertEx.ToString flattens the list on write, and ConvertEx.ToLongList rebuilds it
 * on read. Each single lookup is one select, and the list overload issues one select per id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using MelleLin.Data;
using MelleLin.Misc;


namespace MelleLin.DBService
{
    public static class TInstitude
    {
        public static readonly String TableName = "X_Institude";

        /// <summary>
        /// Used as the filter in Modify and Get and read back by the row mapper; Create never
        /// writes it, so the stored row supplies its value.
        /// </summary>
        public static readonly String c_InstitudeId = "InstitudeId";
        public static readonly String c_InstitudeName = "InstitudeName";
        public static readonly String c_CatalogBigId = "CatalogBigId";
        public static readonly String c_CatalogSmallId = "CatalogSmallId";
        /// <summary>
        /// Written by Create and matched by GetByCreator; Modify leaves the stored creator
        /// unchanged.
        /// </summary>
        public static readonly String c_Creator = "Creator";
        public static readonly String c_Introduction = "Introduction";
        public static readonly String c_SuitableTargets = "SuitableTargets";
        public static readonly String c_Teachers = "Teachers";
        public static readonly String c_Tel = "Tel";
        public static readonly String c_OnlineConsultation = "OnlineConsultation";

        /// <summary>
        /// Writes every column except the id and returns whatever the builder's Run returns.
        /// </summary>
        public static long Create(Institude info)
        {

            InsertStringBuilder builer = new InsertStringBuilder();
            builer.TableName = TableName;
            builer.VALUE_ADD(c_InstitudeName, info.InstitudeName);
            builer.VALUE_ADD(c_CatalogBigId, info.CatalogBigId);
            builer.VALUE_ADD(c_CatalogSmallId, info.CatalogSmallId);
            builer.VALUE_ADD(c_Creator, info.Creator);
            builer.VALUE_ADD(c_Introduction, info.Introduction);
            builer.VALUE_ADD(c_SuitableTargets, info.SuitableTargets);

            // Stored as one string; InstitudeInfoFromDataRow turns it back into a list with
            // ConvertEx.ToLongList.
            builer.VALUE_ADD(c_Teachers, ConvertEx.ToString(info.Teachers));
            builer.VALUE_ADD(c_Tel, info.Tel);
            builer.VALUE_ADD(c_OnlineConsultation, info.OnlineConsultation);

            return builer.Run();
        }

        /// <summary>
        /// Overwrites the row whose id equals info.InstitudeId and returns true only when Run
        /// reports a positive count.
        /// </summary>
        public static Boolean Modify(Institude info)
        {

            UpdateStringBuilder builder = new UpdateStringBuilder();
            builder.TableName = TableName;
            builder.VALUE_ADD(c_InstitudeName, info.InstitudeName);
            builder.VALUE_ADD(c_CatalogBigId, info.CatalogBigId);
            builder.VALUE_ADD(c_CatalogSmallId, info.CatalogSmallId);
            builder.VALUE_ADD(c_Introduction, info.Introduction);
            builder.VALUE_ADD(c_SuitableTargets, info.SuitableTargets);

            builder.VALUE_ADD(c_Teachers, ConvertEx.ToString(info.Teachers));
            builder.VALUE_ADD(c_Tel, info.Tel);
            builder.VALUE_ADD(c_OnlineConsultation, info.OnlineConsultation);

            builder.WHERE_ADD(c_InstitudeId, info.InstitudeId);


            return builder.Run() > 0;
        }

        /// <summary>
        /// Returns the first matching row mapped to an Institude, or null when no row matches.
        /// </summary>
        public static Institude Get(Int64 institudeID)
        {

            SelectStringBuilder builder = new SelectStringBuilder();
            builder.TableName = TableName;
            builder.SELECT_ADD("*");
            builder.WHERE_ADD(c_InstitudeId, institudeID);

            DataTable t = builder.Run();
            if (t.Rows.Count > 0)
            {
                return InstitudeInfoFromDataRow(t.Rows[0]);
            }
            else
                return null;

        }

        /// <summary>
        /// Expects every column named above to be present in the row; Convert.ToString turns a
        /// DBNull cell into an empty string.
        /// </summary>
        private static Institude InstitudeInfoFromDataRow(DataRow r)
        {
            Institude info = new Institude();
            info.InstitudeId = ConvertEx.ToLong(r[c_InstitudeId]);
            info.InstitudeName = Convert.ToString(r[c_InstitudeName]);
            info.CatalogBigId = ConvertEx.ToLong(r[c_CatalogBigId]);
            info.CatalogSmallId = ConvertEx.ToLong(r[c_CatalogSmallId]);
            info.Creator = ConvertEx.ToLong(r[c_Creator]);
            info.Introduction = Convert.ToString(r[c_Introduction]);
            info.SuitableTargets = Convert.ToString(r[c_SuitableTargets]);
            info.Teachers = ConvertEx.ToLongList(Convert.ToString(r[c_Teachers]));
            info.Tel = Convert.ToString(r[c_Tel]);
            info.OnlineConsultation = Convert.ToString(r[c_OnlineConsultation]);
            return info;
        }

        /// <summary>
        /// Keeps the input order, skips ids with no row and repeats duplicate ids; an empty list
        /// gives an empty result. Each id costs a separate query.
        /// </summary>
        public static List<Institude> Get(List<Int64> institudeIDs)
        {
            List<Institude> returnValue = new List<Institude>();
            for (int i = 0; i < institudeIDs.Count; i++)
            {
                Institude info = Get(institudeIDs[i]);
                if (info != null)
                    returnValue.Add(info);
            }

            return returnValue;
        }

        /// <summary>
        /// Returns every institute whose Creator equals userID, or an empty list when none match.
        /// </summary>
        public static List<Institude> GetByCreator(Int64 userID)
        {
            List<Institude> returnValue = new List<Institude>();
            SelectStringBuilder builder = new SelectStringBuilder();
            builder.TableName = TableName;
            builder.SELECT_ADD("*");
            builder.WHERE_ADD(c_Creator, userID);

            DataTable t = builder.Run();
            foreach (DataRow r in t.Rows)
            {
                Institude info = InstitudeInfoFromDataRow(r);
                if (info != null)
                    returnValue.Add(info);
            }

            return returnValue;
        }
        
    }
}
