/*
 * Carries a contact search request and its reply. The request holds string key-value criteria plus
 * two ints named group size and index, and the reply pairs a RequireID with a single User. Each
 * type writes its fields after the base Msg header, and its package constructor reads them back in
 * the same order.
 */
using System.Net;

using System.Collections.Generic;

using MelleLin.Data;

namespace MelleLin.Msgs
{
	/// <summary>发起模糊查询联系人请求
	/// </summary>
	public class MSearchContact : Msg
	{
		public readonly long RequireID;
		public readonly Dictionary<string, string> SearchKeys;

		public readonly int ResultGroupSize;
		public readonly int ResultGroupIndex;

		public MSearchContact(long requireID, Dictionary<string, string> searchKeys, int resultGroupSize, int resultGroupIndex)
			: base(MsgName.Contact_SearchContact, Ipports.Server)
		{
			this.RequireID = requireID; this.SearchKeys = searchKeys; this.ResultGroupSize = resultGroupSize; this.ResultGroupIndex = resultGroupIndex;
		}

		public MSearchContact(NetworkPackage package)
			: base(package)
		{
			this.RequireID = package.ReadLong();
			// The order after the header is RequireID, the key-value dictionary, ResultGroupSize,
			// then ResultGroupIndex.
			this.SearchKeys = package.ReadString2StringDictionary();
			this.ResultGroupSize = package.ReadInt();
			this.ResultGroupIndex = package.ReadInt();
		}

		public override NetworkPackage ToNetworkPackage()
		{
			NetworkPackage package = base.ToNetworkPackage();
			package.WriteLong(RequireID);
			package.WriteString2StringDictionary(SearchKeys);
			package.WriteInt(ResultGroupSize);
			package.WriteInt(ResultGroupIndex);
			return package;
		}
	}

	/// <summary>模糊查询联系人请求的返回结果
	/// </summary>
	public class MSearchContactResult : Msg
	{
		public readonly long RequireID;
		public readonly User User;

		/// <summary>
		/// Each reply holds exactly one User.
		/// </summary>
		public MSearchContactResult(long requireID, User user, IPEndPoint to)
			: base(MsgName.Contact_SearchContactResult, to)
		{ this.RequireID = requireID; this.User = user; }

		public MSearchContactResult(NetworkPackage package)
			: base(package)
		{
			RequireID = package.ReadLong();
			// A new User is created and filled from the package after RequireID, mirroring
			// ToNetworkPackage.
			this.User = new User();
			this.User.ReadFromNetworkPackage(package);
		}

		public override NetworkPackage ToNetworkPackage()
		{
			NetworkPackage package = base.ToNetworkPackage();
			package.WriteLong(RequireID);
			this.User.WriteToNetworkPackage(package);
			return package;
		}
	}
}
