/*
 * Declares login status values and two contracts: keyword matching, and writing and reading an
 * object through a NetworkPackage.
 */
using System;
using MelleLin.Misc;
namespace MelleLin.Data
{
    public enum OnlineStatus
    {
        Logout = 0,
        Login = 1
    }

    #region 基础接口
    public interface IMatchKeyword
    {
        Boolean MatchKeyword(string keyword);
        Boolean MatchKeyword(string[] keywords);
    }

    public interface INetworkPackageSupport
    {
        void WriteToNetworkPackage(NetworkPackage package);
        void ReadFromNetworkPackage(NetworkPackage package);
    }
    #endregion


}
