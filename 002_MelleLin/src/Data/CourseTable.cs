/*
 * Sends a list of courses over the network as an int count followed by each course's own encoding,
 * and rebuilds the list by reading in the same order.
 */
using System;
using System.Collections.Generic;

namespace MelleLin.Data
{
    [Serializable]
    public class CourseTable : INetworkPackageSupport
    {
        public readonly List<Course> Items = new List<Course>();

        public void WriteToNetworkPackage(NetworkPackage package)
        {
            if (Items == null) package.WriteInt(0);
            else package.WriteInt(Items.Count);

            foreach (Course item in Items)
                item.WriteToNetworkPackage(package);
        }

        /// <summary>
        /// Appends to Items without clearing it, so reading into a table that already holds courses
        /// keeps the old ones. Each course starts as Course(0) and is then filled by its own
        /// reader.
        /// </summary>
        public void ReadFromNetworkPackage(NetworkPackage package)
        {
            int count = package.ReadInt();
            for (int i = 0; i < count; ++i)
            {
                Course c = new Course(0);
                c.ReadFromNetworkPackage(package);
                Items.Add(c);
            }
        }
    }
}
