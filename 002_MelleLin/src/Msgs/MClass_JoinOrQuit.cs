/*
 * A message carrying a user ID, a classroom ID and a flag for joining or quitting. It is built
 * either from values to be sent or from a received NetworkPackage. The base Msg handles the
 * message name, target and error, and this class writes its three fields after the base data and
 * reads them back in the same order.
 */
using System.Net;
using MelleLin.Data;

namespace MelleLin.Msgs
{
    /// <summary>
    /// 某人申请加入（应答说明加入成功）、
    /// </summary>
    public class MClass_JoinOrQuit : Msg
    {
        /// <summary>
        /// 班级ID
        /// </summary>
        public readonly long UserID, ClassroomID;
        /// <summary>
        /// 加入或离开班级
        /// </summary>
        public readonly bool JoinOrQuit;

        public MClass_JoinOrQuit(long userID, long classroomID, bool joinOrQuit, string error, IPEndPoint to)
            : base(MsgName.Class_JoinOrQuit, to, error)
        {
            this.UserID = userID;
            this.ClassroomID = classroomID;
            this.JoinOrQuit = joinOrQuit;
        }

        public MClass_JoinOrQuit(NetworkPackage package)
            : base(package)
        {
            package.Read(out this.UserID);
            package.Read(out this.ClassroomID);
            package.Read(out this.JoinOrQuit);
        }

        /// <summary>
        /// The base data must be written first, because the package constructor reads the base part
        /// before these three fields.
        /// </summary>
        public override NetworkPackage ToNetworkPackage()
        {
            NetworkPackage result = base.ToNetworkPackage();
            result.Write(UserID);
            result.Write(ClassroomID);
            result.Write(JoinOrQuit);
            return result;
        }
    }
}
