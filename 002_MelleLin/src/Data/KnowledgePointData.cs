/*
 * Holds a knowledge point's grade, subject, chapter and point name, writes them as four strings
 * into a NetworkPackage and reads them back in the same order. The [Serializable] attribute also
 * allows binary serialization.
 */
using System;

namespace MelleLin.Data
{
    [Serializable]
    public class KnowledgePointData : INetworkPackageSupport
    {
        public string Grade;
        public string Subject;
        public string Chapter;
        public string KnowledgePoint;

        #region INetworkPackageSupport 成员

        public override string ToString()
        {
            return string.Format("{0}_{1}_{2}_{3}", Grade, Subject, Chapter, KnowledgePoint);

        }

        public void WriteToNetworkPackage(NetworkPackage package)
        {
            package.WriteString(Grade);
            package.WriteString(Subject);
            package.WriteString(Chapter);
            package.WriteString(KnowledgePoint);
        }

        /// <summary>
        /// Must read in exactly the order WriteToNetworkPackage writes, or the fields end up
        /// swapped.
        /// </summary>
        public void ReadFromNetworkPackage(NetworkPackage package)
        {
            Grade = package.ReadString();
            Subject = package.ReadString();
            Chapter = package.ReadString();
            KnowledgePoint = package.ReadString();
        }

        #endregion
    }
}
