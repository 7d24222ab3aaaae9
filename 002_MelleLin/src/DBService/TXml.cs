/*
 * Gives the program one shared in-memory XmlDocument, loaded lazily from XMLDB.xml in the DB
 * folder under the startup path. Helpers create a chain of nested elements or list a node's
 * children, and SaveXMLFile writes the document back. Changes made through EnsureInfoExist stay in
 * memory until SaveXMLFile runs.
 */
using System.Windows.Forms;
using System.Collections.Generic;
using System.Xml;

namespace MelleLin.DBService
{
    /// <summary>
    /// xml 操作辅助类
    /// </summary>
    public static class TXml
    {
        static readonly string _filename = Application.StartupPath + @"//DB//XMLDB.xml";

        private static XmlDocument _xml;
        /// <summary>
        /// 返回 xml
        /// </summary>
        public static XmlDocument Xml
        {
            // Loads on first access and caches the result. XmlResolver is cleared before Load so
            // that external resources referenced by the file are not resolved.
            get
            {
                if (_xml == null)
                {
                    _xml = new XmlDocument();
                    _xml.XmlResolver = null;
                    _xml.Load(_filename);
                }
                return _xml;
            }
        }

        /// <summary>
        /// 指定一个节点,该节点的子节点必须均存在,若不存在则创建
        /// </summary>
        /// <param name="xmlPath">从最根节点到最细节点的路径</param>
        public static void EnsureInfoExist(string[] xmlPath)
        {
            // Walks the path one level at a time, finding or creating each element under the
            // previous one; for example, {"Config","Window","Size"} ends with Config/Window/Size
            // present. The first level goes directly under the document, which holds only one root
            // element, so a name differing from an existing root fails. After a failed level the
            // next call gets a null parent, its exception is caught, and the rest of the chain
            // yields null.
            if (xmlPath != null)
            {
                XmlNode parent = null;
                for (int i = 0; i < xmlPath.Length; ++i)
                {
                    if (i == 0) parent = AppendElementIfNotExist(Xml, xmlPath[i]);
                    else parent = AppendElementIfNotExist(parent, xmlPath[i]);
                }
            }
        }

        /// <summary>
        /// 返回指定节点下的所有子节点名称
        /// </summary>
        /// <param name="xmlPath">从最根节点到需要查找的节点的路径</param>
        public static List<string> GetChilds(string xmlPath)
        {
            List<string> ret = new List<string>();
            // xmlPath is an XPath expression. An invalid expression throws inside the try and
            // gives an empty list, as does a path matching nothing. Every child node's name is
            // returned, so text and comment children appear as #text and #comment.
            if (!string.IsNullOrEmpty(xmlPath))
            {
                try
                {
                    XmlNode node = Xml.SelectSingleNode(xmlPath);
                    if (node != null) foreach (XmlNode child in node.ChildNodes) ret.Add(child.Name);
                }
                catch { }//不存在
            }
            return ret;
        }

        /// <summary>
        /// 将修改结果存储至文件
        /// </summary>
        public static void SaveXMLFile()
        {
            Xml.Save(_filename);
        }

        /// <summary>
        /// 尝试在 XmlDocument 中增加一个元素，如果失败则不添加
        /// </summary>
        /// <param name="parent">父节点</param>
        /// <param name="element">元素</param>
        /// <returns>该元素节点；若该元素之前就存在于文档当中，则返回已有节点，并不添加一个新的重复元素；失败返回 null</returns>
        private static XmlNode AppendElementIfNotExist(XmlNode parent, string element)
        {
            if (element == null || element.Length == 0)
            {
                return null;
            }

            try
            {
                // element serves both as the XPath query and as the new element's name. A string
                // that is not valid for either throws, and the catch returns null.
                XmlNode node = parent.SelectSingleNode(element);

                if (node == null)
                {
                    node = Xml.CreateElement(element);
                    parent.AppendChild(node);
                }

                return node;
            }
            catch
            {
                return null;
            }
        }
    }
}
