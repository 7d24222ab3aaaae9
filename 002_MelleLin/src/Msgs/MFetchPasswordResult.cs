/*
 * Reply to a password-fetch request with no fields of its own; it carries only the destination
 * endpoint and the error text held by the base message.
 */
using System.Net;
using MelleLin.Data;


namespace MelleLin.Msgs
{
    public class MFetchPasswordResult : Msg
    {
        #region --- 构 造 函 数 ---

        public MFetchPasswordResult(string error, IPEndPoint to)
            : base(MsgName.User_FetchPasswordResult, to, error) 
        {
        }

        public MFetchPasswordResult(NetworkPackage package)
            : base(package) 
        {
        }
        #endregion
    }
}
