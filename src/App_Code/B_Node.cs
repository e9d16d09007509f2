/*
 * Loads the Node table from App_Data/Node.xml and answers tree queries over it: direct children,
 * all descendants, nodes by content model, and single-node lookup. Every query scans the in-memory
 * rows, and results keep the file's row order. Ancestor walks are done by GetContrarily, which
 * calls GetNodeXML once per level.
 */
using System;
using System.Data;
using System.Web;
using EvreTix.Common;
using EvreTix.Model;

namespace EvreTix.BLL
{
    /// <summary>
    /// 节点，取自App_Data/Node.xml
    /// </summary>
    public class B_Node
    {
        private DataTable nodes;

        public B_Node()
        {
            DataSet ds = new DataSet();
            ds.ReadXml(HttpContext.Current.Server.MapPath("~/App_Data/Node.xml"));
            nodes = ds.Tables["Node"];
        }

        /// <summary>
        /// 按文件中的顺序取出符合条件的节点
        /// </summary>
        private DataTable Select(Predicate<DataRow> match)
        {
            // Clone copies only the columns, so the result has the same schema as Node.xml but no
            // rows until they are imported.
            DataTable dt = nodes.Clone();
            foreach (DataRow dr in nodes.Rows)
            {
                if (match(dr)) { dt.ImportRow(dr); }
            }
            return dt;
        }

        /// <summary>
        /// ParentID的子节点，all为true时为其下所有节点
        /// </summary>
        public DataSet GetNodeListXML(int ParentID, bool all)
        {
            DataSet ds = new DataSet();
            // With all set, a node qualifies if some node on its upward chain, itself included,
            // has ParentID as its parent; for example, a grandchild of 1 matches through its
            // parent.
            ds.Tables.Add(Select(dr => all ? GetContrarily(DataConverter.CLng(dr["NodeID"]), ParentID) > 0 : DataConverter.CLng(dr["ParentID"]) == ParentID));
            return ds;
        }

        /// <summary>
        /// ParentID的子节点
        /// </summary>
        public DataSet GetNodeListContainByParentIDXML(int ParentID)
        {
            return GetNodeListXML(ParentID, false);
        }

        /// <summary>
        /// 节点信息，没有该节点时为空
        /// </summary>
        public M_Node GetNodeXML(int NodeID)
        {
            // A missing NodeID returns an empty node with ParentID 0. With duplicate IDs, the last
            // row wins.
            M_Node node = new M_Node();
            foreach (DataRow dr in nodes.Rows)
            {
                if (DataConverter.CLng(dr["NodeID"]) == NodeID)
                {
                    node.NodeName = dr["NodeName"].ToString();
                    node.ParentID = DataConverter.CLng(dr["ParentID"]);
                    node.ContentModel = dr["ContentModel"].ToString();
                }
            }
            return node;
        }

        /// <summary>
        /// ContentModel中含有ModelID的节点
        /// </summary>
        public DataTable SelNodeByModel(int ModelID)
        {
            // The match needs the whole token: "1,12" matches ModelID 12, but "112" does not match
            // 1.
            return Select(dr => Array.IndexOf(dr["ContentModel"].ToString().Split(','), ModelID.ToString()) >= 0);
        }

        /// <summary>
        /// 从NodeID向上查找，返回父节点为ParentID的节点(本身或其上级)，没有时为0
        /// </summary>
        public int GetContrarily(int NodeID, int ParentID)
        {
            // A missing node reports ParentID 0, which ends the walk. Given 5→3→1: (5,1) returns
            // 3, and (5,3) returns 5.
            while (NodeID > 0)
            {
                int parent = GetNodeXML(NodeID).ParentID;
                if (parent == ParentID) { return NodeID; }
                NodeID = parent;
            }
            return 0;
        }
    }
}
