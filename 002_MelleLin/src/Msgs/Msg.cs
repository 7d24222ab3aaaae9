/*
 * Base for all network messages: a name, an ID, an error text and the endpoints. Locally built
 * messages take IDs from a static counter, while the package constructor restores name, ID and
 * error instead. ToNetworkPackage writes those three fields in that same order, and subclasses
 * append theirs after.
 */
using System.Net;
using MelleLin.Data;

namespace MelleLin.Msgs
{
	public abstract class Msg
	{
		public IPEndPoint 				IPPortFrom;
		public IPEndPoint 				IPPortTo;
		public readonly long 			MsgID 	= long.MinValue;
		static long 		 			s_IDGen = long.MinValue;
		public readonly MsgName 		MsgName = MsgName.Unknown;

		public string					Error;
		public bool Success
		{
			get { return string.IsNullOrEmpty(Error); }
		}


		static public int HeaderLength
		{
			get { return 16; }			//引用NetworkPackage.HeaderLength的话，导入项目引用不能序列化
		}


		public Msg()
		{
			MsgID = s_IDGen;
			// Wraps from long.MaxValue back to long.MinValue rather than overflowing.
			s_IDGen = s_IDGen == long.MaxValue ? long.MinValue : s_IDGen + 1;
		}

		public Msg(MsgName name, IPEndPoint to)
			: this()
		{
			this.MsgName = name;
			this.IPPortTo = to;
		}
		public Msg(MsgName name, IPEndPoint to,  string error)
			: this(name, to)
		{
			Error = error;
		}

		/// <summary>
		/// Skips this(), so no counter ID is used and both endpoints stay null here.
		/// </summary>
		public Msg(NetworkPackage package)
		{
			MsgName = (MsgName)package.ReadInt();
			MsgID = package.ReadLong();
			Error = package.ReadString();
		}


		public virtual NetworkPackage ToNetworkPackage()
		{
			NetworkPackage package = new NetworkPackage();
			package.WriteInt((int)MsgName);
			package.WriteLong(MsgID);
			package.WriteString(Error);
			return package;
		}



		public bool IsNetControlMsg()
		{
			return MsgName == MsgName.UdpHello ||
				 MsgName == MsgName.UdpReceivedFeedback;
		}


		public bool IsValidMsg()
		{
			return (MsgName != MsgName.Unknown);
		}
		public override string ToString()
		{
			string idText = "消息ID:" + MsgID.ToString();
			string nameText= " " + MsgName.ToString();
			string fromText= " From:" + (IPPortFrom != null ? IPPortFrom.ToString() : "");
			string toText = " To:" + (IPPortTo != null ? IPPortTo.ToString() : "");
			// Serializes the whole message, derived fields included, only to report its size.
			string sizeText = " (" + ToNetworkPackage().Data.Length.ToString() + "bytes)";
			return idText + nameText + fromText + toText + sizeText;

		}
	}

}
