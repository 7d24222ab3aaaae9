/*
 * Pairs a catalog request with its reply. The request carries only the base Msg header and is sent
 * to Ipports.Server, and the reply carries a Catalog after that header.
 */
using System.Net;

using MelleLin.Data;

namespace MelleLin.Msgs
{
	/// <summary>获取当前系统的数据类别（包括程序类型信息）
	/// </summary>
	public class Msgs_GetCatalog : Msg
	{
		public Msgs_GetCatalog()
			: base(MsgName.Common_GetCatalog, Ipports.Server)
		{

		}

		public Msgs_GetCatalog(NetworkPackage package)
			: base(package)
		{

		}

		public override NetworkPackage ToNetworkPackage()
		{
			return base.ToNetworkPackage();
		}
	}

	/// <summary>获取当前系统的数据类别（包括程序类型信息）
	/// </summary>
	public class Msgs_GetCatalogResult : Msg
	{
		// 目录信息----------------------------------

		public readonly Catalog Catalog;//摘要

		public Msgs_GetCatalogResult(Catalog catalog, IPEndPoint to)
			: base(MsgName.Common_GetCatalogResult, to)
		{
			this.Catalog = catalog;
		}

		public Msgs_GetCatalogResult(NetworkPackage package)
			: base(package)
		{
			// An empty Catalog is created first and then filled from the package, matching the
			// write in ToNetworkPackage.
			this.Catalog = new Catalog();
			this.Catalog.ReadFromNetworkPackage(package);
		}

		public override NetworkPackage ToNetworkPackage()
		{
			NetworkPackage package = base.ToNetworkPackage();

			this.Catalog.WriteToNetworkPackage(package);

			return package;
		}
	}
}
