/*
 * One piece of a larger message. It carries the original message ID, the number of parts, this
 * part's index and its bytes. These are written in that order after the base Msg fields and read
 * back in the same order, so the reads in the package constructor must keep pace with
 * ToNetworkPackage.
 */
namespace MelleLin.Msgs
{
    using MelleLin.Data;
    using MelleLin.Misc;
    using System.Net;

    public class MsgPart : Msg
    {
        public readonly long OriginalMsgID;
        public readonly int PartCount;
        public readonly int PartIndex;
        public readonly byte[] PartData;
        /// <summary>
        /// Msg.HeaderLength plus a fixed 20 (16 + 4) for a part message.
        /// </summary>
        public static int HeaderLength
        {
            get { return Msg.HeaderLength + 16 + 4; }
        }

        /// <summary>
        /// The parameters come as count then index, the same order they are written to the package.
        /// </summary>
        public MsgPart(long originalMsgID, int partCount, int partIndex, byte[] partData, IPEndPoint to) : base(MsgName.PartMsg, to)
        {
            this.OriginalMsgID = originalMsgID;
            this.PartIndex = partIndex;
            this.PartCount = partCount;
            this.PartData = partData;
        }

        public MsgPart(NetworkPackage package) : base(package)
        {
            this.OriginalMsgID = package.ReadLong();
            this.PartCount = package.ReadInt();
            this.PartIndex = package.ReadInt();
            this.PartData = package.ReadBytes();
        }

        public override NetworkPackage ToNetworkPackage()
        {
            NetworkPackage package = base.ToNetworkPackage();
            package.WriteLong(OriginalMsgID);
            package.WriteInt(PartCount);
            package.WriteInt(PartIndex);
            package.WriteBytes(PartData);
            return package;
        }

        /// <summary>
        /// The message name, then the index and count, as in "&lt;name&gt; 2 Of 5"; the base header
        /// is not included.
        /// </summary>
        public override string ToString()
        {
            return (this.MsgName + " " + PartIndex + " Of " + PartCount);
        }
    }
}
