/*
 * Visits every node of a TreeView or a node collection depth-first, parent before children,
 * passing each node and a caller-supplied value to the OnNode subscribers. Both public methods
 * store that value in _param and then start WalkStep on each top-level node; WalkStep calls the
 * subscribers and then recurses into the node's children.
 */
using System;
using System.Windows.Forms;
using MelleLin.Misc;
namespace MelleLin.Misc
{
    public class TreeViewWalker
    {
        #region 属性
        /// <summary>
        /// Shared by the whole walk, so a walk started from inside a handler overwrites it for the
        /// rest of the outer walk.
        /// </summary>
        private object _param;
        /// <summary>
        /// 树型结构遍历器的节点事件
        /// </summary>
        /// <param name="node">当前节点objName</param>
        /// <param name="param">传入的参数</param>
        public delegate void NodeEvent(TreeNode node, object param);
        #endregion
        #region 事件
        /// <summary>
        /// 遍历每个节点回调
        /// </summary>
        public event NodeEvent OnNode; 
        #endregion
        #region 接口
        /// <summary>
        /// 使用遍历器开始功能，将遍历树型控件的每个节点
        /// </summary>
        /// <param name="tree">要遍历的控件</param>
        public void WalkTree(TreeView tree, object param)
        {
            // Returns without calling anything when there is no tree, no node or no subscriber;
            // the subscriber check also keeps WalkStep from calling GetInvocationList on null.
            if (tree == null || tree.Nodes.Count == 0 || OnNode == null)
                return;

            this._param = param;
            foreach (TreeNode node in tree.Nodes)
            {
                WalkStep(node);
            }
        }
        /// <summary>
        /// 使用遍历器开始功能，将遍历树型控件的每个节点
        /// </summary>
        /// <param name="nodes">要遍历的节点树</param>
        /// <param name="param">参数</param>
        public void WalkNodes(TreeNodeCollection nodes, object param)
        {
            if (nodes == null || nodes.Count == 0 || OnNode == null)
                return;

            this._param = param;
            foreach (TreeNode node in nodes)
            {
                WalkStep(node);
            }
        }
        #endregion
        #region 私有工具函数
        /// <summary>
        /// 递归的主体函数
        /// </summary>
        /// <param name="node">当前节点</param>
        private void WalkStep(TreeNode node)
        {
            //先调用自己的回调函数
            Delegate[] callList = OnNode.GetInvocationList();
            // Subscribers run in subscription order through DynamicInvoke, which wraps any handler
            // exception in TargetInvocationException and ends the walk. For a root A with children
            // B and C, where B has a child D, the order is A, B, D, C.
            foreach (Delegate method in callList)
                method.DynamicInvoke(new object[] { node, _param });
            //如果还有子节点，递归调用子节点的回调函数
            if (node.Nodes.Count > 0)
            {
                foreach (TreeNode subNode in node.Nodes)
                    WalkStep(subNode);
            }
        } 
        #endregion
    }
}
