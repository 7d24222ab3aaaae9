/*
 * Returns the stored element of set that equals obj (for IPEndPoint, the same address and port),
 * or null when none matches.
 */
using System.Collections.Generic;
using System.Net;

namespace MelleLin.Misc
{
    public static class ContainsHelper
    {
        public static IPEndPoint Contains(List<IPEndPoint> set, IPEndPoint obj)
        {
            foreach (IPEndPoint item in set)
            {
                if (item.Equals(obj))
                    return item;
            }
            return null;
        }
    }
}
