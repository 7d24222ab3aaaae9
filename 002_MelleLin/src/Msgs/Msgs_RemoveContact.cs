/*
 * Defines the request to remove contacts for an account and its reply. Both lay out the account ID
 * and then the contact ID list after the base header, and the reply adds an error string.
 */
using System.Net;

using System.Collections.Generic;

using MelleLin.Data;

namespace MelleLin.Msgs
{
	/// <summary>发起移除联系人请求
	/// </summary>
	public class MRemoveContact : Msg
	{
		public readonly long AccountID;
		public readonly List<long> ContactAccountIDs;

		/// <summary>
		/// Always addressed to Ipports.Server; the reply constructor takes its destination
		/// explicitly.
		/// </summary>
		public MRemoveContact(long accountID, List<long> contactAccountIDs)
			: base(MsgName.Contact_Remove, Ipports.Server)
		{ this.AccountID = accountID; this.ContactAccountIDs = contactAccountIDs; }

		public MRemoveContact(NetworkPackage package)
			: base(package)
		{ this.AccountID = package.ReadLong(); this.ContactAccountIDs = package.ReadLongList(); }

		/// <summary>
		/// This write order is what the package constructor reads back; changing one side alone
		/// misaligns every later field.
		/// </summary>
		public override NetworkPackage ToNetworkPackage()
		{
			NetworkPackage package = base.ToNetworkPackage();
			package.WriteLong(this.AccountID);
			package.WriteLongList(this.ContactAccountIDs);
			return package;
		}
	}

	/// <summary>移除联系人的返回结果
	/// </summary>
	public class MRemoveContactResult : Msg
	{
		public readonly long AccountID;
		public readonly List<long> ContactAccountIDs;

		public MRemoveContactResult(long accountID, List<long> contactAccountIDs, string error, IPEndPoint to)
			: base(MsgName.Contact_RemoveResult, to)
		{ this.AccountID = accountID; this.ContactAccountIDs = contactAccountIDs; this.Error = error; }

		/// <summary>
		/// Fields are read in write order: the account ID, the ID list, then Error, which is
		/// inherited from Msg.
		/// </summary>
		public MRemoveContactResult(NetworkPackage package)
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
