using System.Collections.Generic;
using System.Net;

using MelleLin.Data;

namespace MelleLin.Msgs
{
	/// <summary>查询XML数据：从根节点到要查找的节点的路径
	/// </summary>
	public class MGetInfoFromXmlDB : Msg
	{
		public readonly string XmlPath;

		public MGetInfoFromXmlDB(string xmlPath)
			: base(MsgName.Common_GetInfoFromXmlDB, Ipports.Server)
		{
			this.XmlPath = xmlPath;
		}

		public MGetInfoFromXmlDB(NetworkPackage package)
			: base(package)
		{
			this.XmlPath = package.ReadString();
		}

		public override NetworkPackage ToNetworkPackage()
		{
			NetworkPackage package = base.ToNetworkPackage();
			package.WriteString(this.XmlPath);
			return package;
		}
	}

	/// <summary>查询XML数据返回：该节点下的所有子节点名称（节点不存在时为空）
	/// </summary>
	public class MGetInfoFromXmlDBResult : Msg
	{
		public readonly string XmlPath;
		public readonly List<string> Childs;

		public MGetInfoFromXmlDBResult(string xmlPath, List<string> childs, IPEndPoint to)
			: base(MsgName.Common_GetInfoFromXmlDBResult, to)
		{
			this.XmlPath = xmlPath;
			this.Childs = childs;
		}

		public MGetInfoFromXmlDBResult(NetworkPackage package)
			: base(package)
		{
			this.XmlPath = package.ReadString();
			this.Childs = package.ReadStringList();
		}

		public override NetworkPackage ToNetworkPackage()
		{
			NetworkPackage package = base.ToNetworkPackage();
			package.WriteString(this.XmlPath);
			package.WriteStringList(this.Childs);
			return package;
		}
	}
}
