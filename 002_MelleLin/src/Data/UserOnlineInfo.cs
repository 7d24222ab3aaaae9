/*
 * Describes one user's online state (ID, endpoint and status) and a list of such records. Both
 * write themselves into a NetworkPackage and read back in the same field order. The list writes a
 * count and then each record, and reading rebuilds that many records one by one.
 */
using System;
using System.Collections.Generic;
using System.Net;

namespace MelleLin.Data
{
	/// <summary>一个用户的在线状态信息
	/// </summary>
	public class UserOnlineInfo : INetworkPackageSupport
	{
		public long UserID;
		public IPEndPoint IPEndPoint;
		public OnlineStatus OnlineStatus;

		#region INetworkPackageSupport 成员

		/// <summary>
		/// Field order here must match ReadFromNetworkPackage: UserID, endpoint, then the status as
		/// an int.
		/// </summary>
		public void WriteToNetworkPackage(NetworkPackage package)
		{
			package.Write(this.UserID);
			package.Write(this.IPEndPoint);
			package.Write((int)this.OnlineStatus);
		}

		public void ReadFromNetworkPackage(NetworkPackage package)
		{
			this.UserID = package.ReadLong();
			this.IPEndPoint = package.ReadIPEndPoint();
			this.OnlineStatus = (OnlineStatus)package.ReadInt();
		}

		#endregion
	}

	/// <summary>多个用户的在线状态信息
	/// </summary>
	public class UserOnlineInfoList : List<UserOnlineInfo>, INetworkPackageSupport
	{
		/// <summary>获取当前列表里用户ID列表（如果需要）
		/// </summary>
		public List<long> UsersIDs
		{
			// Builds a new list on each get, in list order, and keeps duplicate IDs.
			get
			{
				List<long> userIDs = new List<long>();

				foreach (UserOnlineInfo info in this)
				{
					userIDs.Add(info.UserID);
				}

				return userIDs;
			}
		}

		#region INetworkPackageSupport 成员

		public UserOnlineInfoList()
		{

		}
		public UserOnlineInfoList(List<UserOnlineInfo> infos)
		{
			this.AddRange(infos);
		}
		public void WriteToNetworkPackage(NetworkPackage package)
		{
			package.Write(this.Count);

			for(int i =　0;i<this.Count;i++)
			{
				this[i].WriteToNetworkPackage(package);
			}
		}

		/// <summary>
		/// Appends to whatever the list already holds rather than replacing it; a count of 0 reads
		/// nothing more.
		/// </summary>
		public void ReadFromNetworkPackage(NetworkPackage package)
		{
			int infoCounter = package.ReadInt();

			for (int i = 0; i < infoCounter; i++)
			{
				UserOnlineInfo info = new UserOnlineInfo();
				info.ReadFromNetworkPackage(package);

				this.Add(info);
			}
		}

		#endregion
	}
}
