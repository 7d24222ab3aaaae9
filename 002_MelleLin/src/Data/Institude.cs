/*
 * Serializable record of an institution: id, name, two catalog ids, the creator's account,
 * descriptive texts, teacher account ids and contact fields.
 */
using System;
using System.Collections.Generic;

namespace MelleLin.Data
{
    [Serializable]
    public class Institude
    {
        public long InstitudeId;
        public string InstitudeName;
        public long CatalogBigId;
        public long CatalogSmallId;
        public long Creator;
        public string Introduction;
        public string SuitableTargets;
        public List<long> Teachers;
        public string Tel;
        public string OnlineConsultation;
    }
}
