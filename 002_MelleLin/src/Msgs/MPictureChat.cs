/*
 * Carries image bytes and recipient account IDs as a chat message, built either for sending to an
 * endpoint or rebuilt from a received package.
 */
using MelleLin.Data;
using System.Net;

namespace MelleLin.Msgs
{
    public class MPictureChat : Msg
    {
        public MPictureChat(long[] accountIDsSendTo, byte[] data, IPEndPoint to)
            : base(MsgName.Common_PicChat, to)
        {
            AccountIDSendTo = accountIDsSendTo;
            PicData = data;
        }

        public MPictureChat(NetworkPackage package)
            :base(package)
        {
            // Reads the recipient IDs before the image bytes, the same order that ToNetworkPackage
            // writes them after the base fields.
            AccountIDSendTo = package.ReadLongArray();
            PicData = package.ReadBytes();
        }

        public readonly long[] AccountIDSendTo;

        public readonly byte[] PicData;


        public override MelleLin.Data.NetworkPackage ToNetworkPackage()
        {
            NetworkPackage package = base.ToNetworkPackage();
            package.WriteLongArray( AccountIDSendTo);
            package.WriteBytes(PicData);
            return package;
        }
    }
}
