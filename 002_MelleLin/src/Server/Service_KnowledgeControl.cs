/*
 * Server service that subclasses ServiceBase and overrides its network-message callback, which
 * receives the Network object and the Msg; each of the private handlers beside it takes a Msg.
 */
using System.Runtime.Serialization.Formatters.Binary;
using MelleLin.Data;
using MelleLin.Msgs;
using MelleLin.Misc;

namespace MelleLin.Server
{
    class Service_KnowledgeControl : ServiceBase
    {
        #region 消息解析
        /// <summary>
        /// 消息分发回调处理函数
        /// </summary>
        protected override void OnNetMsg(MelleLin.Net.Network net, MelleLin.Msgs.Msg msg)
        {
        }

        private void OnMsg_GetGrades(Msg msg)
        {
        }

        private void OnMsg_GetSubjects(Msg msg)
        {
        }

        private void OnMsg_GetChapters(Msg msg)
        {
        }
        private void OnMsg_GetKnowledgePoints(Msg msg)
        {
        }
        #endregion
    }
}
