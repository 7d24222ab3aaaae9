/*
 * Defines the request to add contacts for an account and the server's reply, each turning itself
 * into a NetworkPackage and back. The request is addressed to Ipports.Server, and the reply to the
 * endpoint passed in.
 */
using System.Net;

using System.Collections.Generic;

using MelleLin.Data;

namespace MelleLin.Msgs
{
	/// <summary>发起添加新联系人请求
	/// </summary>
	public class MAddContact : Msg
	{
		public readonly long AccountID;
		public readonly List<long> ContactAccountIDs;

		public MAddContact(long accountID, List<long> contactAccountIDs)
			: base(MsgName.Contact_Add, Ipports.Server)
		{ this.AccountID = accountID; this.ContactAccountIDs = contactAccountIDs; }

		/// <summary>
		/// Reads in the order ToNetworkPackage writes after the base header: the account ID, then
		/// the contact ID list.
		/// </summary>
		public MAddContact(NetworkPackage package)
			: base(package)
		{ this.AccountID = package.ReadLong(); this.ContactAccountIDs = package.ReadLongList(); }

		public override NetworkPackage	ToNetworkPackage()
		{
			NetworkPackage package = base.ToNetworkPackage();
			package.WriteLong(this.AccountID);
			package.WriteLongList(this.ContactAccountIDs);
			return package;
		}
	}

	/// <summary>添加联系人的返回结果
	/// </summary>
	public class MAddContactResult : Msg
	{
		public readonly long AccountID;
		public readonly List<long> ContactAccountIDs;

		public MAddContactResult(long accountID, List<long> contactAccountIDs, string error, IPEndPoint to)
			: base(MsgName.Contact_AddResult, to)
		{ this.AccountID = accountID; this.ContactAccountIDs = contactAccountIDs; this.Error = error; }

		/// <summary>
		/// The reply adds Error, inherited from Msg, after the ID list; reads and writes must keep
		/// this order.
		/// </summary>
		public MAddContactResult(NetworkPackage package)
			: base(package)
		{ this.AccountID = package.ReadLong(); this.ContactAccountIDs = package.ReadLongList(); this.Error = package.ReadString(); }

		public override NetworkPackage ToNetworkPackage()
		{
			NetworkPackage package = base.ToNetworkPackage();
			package.WriteLong(this.AccountID);
			package.WriteLongList(this.ContactAccountIDs);
			package.WriteString(this.Error);
			return package;
		}
	}
}
