/*
 * Holds a classroom ID and a list of member IDs, and writes or reads both through a NetworkPackage
 * in the same order: the ID first, then the list.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace MelleLin.Data
{
    /// <summary>
    /// 班级
    /// </summary>
    [Serializable]
    public class Class : INetworkPackageSupport
    {
        public long ClassroomID;
        public List<long> Members;

        public void WriteToNetworkPackage(NetworkPackage package)
        {
            package.WriteLong(ClassroomID);
            package.WriteLongList(Members);
        }

        /// <summary>
        /// Reads in the same order WriteToNetworkPackage writes, so each value is decoded from its
        /// own bytes.
        /// </summary>
        public void ReadFromNetworkPackage(NetworkPackage package)
        {
            ClassroomID = package.ReadLong();
            Members = package.ReadLongList();
        }
    }
}
