/*
 * Lets a user pick site nodes, in one of two modes chosen by the query string. When both nid and
 * type are given, it builds a TreeView under a root named after the site. SetTree walks the
 * children recursively and writes checkbox markup into each node's text, with GetParent supplying
 * the node's path for the onclick handler. Otherwise, a ModelID binds the repeater to the nodes of
 * that model, and GetIcon builds the indented markup for each row. The selected node ID, a second
 * node ID and the render type are kept in ViewState so they survive postbacks.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EvreTix.Model;
using EvreTix.BLL;
using EvreTix.Common;

public partial class manage_Common_NodeList : CustomerPageAction
{
    B_Node bn = new B_Node();
    B_Model bm = new B_Model();

    /// <summary>
    /// Holds the node given by nid in ViewState "nid", and returns 0 when the key is absent.
    /// </summary>
    private int SelectedNodeID
    {
        get { if (this.ViewState["nid"] != null) { return DataConverter.CLng(this.ViewState["nid"].ToString()); } else { return 0; } }
        set { this.ViewState["nid"] = value; }
    }
    private int BaseNodeID
    {
        get { if (this.ViewState["bnid"] != null) { return DataConverter.CLng(this.ViewState["bnid"].ToString()); } else { return 0; } }
        set { this.ViewState["bnid"] = value; }
    }
    /// <summary>
    /// Holds "check" or "link", which picks the markup written in SetTree and GetIcon. It returns
    /// "" when unset, and then neither branch adds markup.
    /// </summary>
    private string ShowType
    {
        get { if (this.ViewState["type"] != null) { return this.ViewState["type"].ToString(); } else { return ""; } }
        set { this.ViewState["type"] = value; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.QueryString["type"] != null)
        {
            ShowType = Request.QueryString["type"].ToString();
        }
        if (Request.QueryString["nid"] != null && Request.QueryString["type"] != null)
        {
            nodeTBT.Visible = false;
            string nodeid = Request.QueryString["nid"].ToString();
            // nid may be a comma list, and only the first entry is used, so "12,15" selects 12.
            string[] noid = nodeid.Split(',');
            SelectedNodeID = DataConverter.CLng(noid[0]);
            // This reads back the value just stored by SelectedNodeID.
            BaseNodeID = bn.GetContrarily(DataConverter.CLng(this.ViewState["nid"].ToString()), 0);

            TreeNode node = new TreeNode();
            // The root has value "0" and no checkbox, and clicking it expands the tree instead of
            // selecting. ExpandDepth 1 shows only its direct children at first.
            node.Value = "0";
            node.Text = EvreTix.Components.SiteConfig.SiteInfo.SiteName;
            node.Target = "main_right";
            node.ToolTip = "根节点";
            node.ShowCheckBox = false;
            tvNav.Nodes.Add(node);
            SetTree(node.ChildNodes, 0, 0);
            tvNav.ExpandDepth = 1;
            node.SelectAction = TreeNodeSelectAction.Expand;
            bn.GetNodeListXML(0, true);
            // Returning here keeps the ModelID branch from also running in tree mode.
            return;
        }
        if (!string.IsNullOrEmpty(Request.QueryString["ModelID"]))
        {
            // Convert.ToInt32 throws FormatException when ModelID is not numeric.
            DataTable dt = bn.SelNodeByModel(Convert.ToInt32(Request.QueryString["ModelID"]));
            nodeRepeater.DataSource = dt;
            nodeRepeater.DataBind();
            sureBtn.Visible = true;
        }
    }

    #region 功能函数
    /// <summary>
    /// Tree树型节点
    /// </summary>
    /// <param name="Nds"></param>
    /// <param name="ParentID"></param>
    /// <param name="t"></param>
    private void SetTree(TreeNodeCollection Nds, int ParentID, int t)
    {
        TreeNode Node;
        DataSet ds = bn.GetNodeListContainByParentIDXML(ParentID);
        string tt = "";
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            // Every checkbox starts disabled. The loop below clears that when the node's
            // ContentModel list holds a model of type 1. With no models, the checkbox stays
            // disabled.
            string dis = @"disabled=""disabled"" ";
            M_Node noded = bn.GetNodeXML(DataConverter.CLng(dr["NodeID"].ToString()));
            if (!string.IsNullOrEmpty(noded.ContentModel))
            {
                // The checkbox is enabled when any of the node's models has ModelType 1.
                string[] modelids = noded.ContentModel.Split(',');
                for (int i = 0; i < modelids.Length; i++)
                {
                    if (bm.GetModelById(DataConverter.CLng(modelids[i])).ModelType == 1)//文章
                    {
                        dis = "";
                    }
                }

            }
            Node = new TreeNode();
            Node.Value = dr["NodeID"].ToString();
            string ss = "";
            if (ShowType == "check")
            {
                // Both modes call SetNode with the checkbox id, the node ID and the node's path.
                // Only "check" adds a relName attribute holding the encoded node name. The
                // variable tt is always empty here.
                ss = ss + "<input name=\"Item\" id=\"Item_" + dr["NodeID"].ToString() + "\" type=\"checkbox\" relName=\"" + HttpUtility.HtmlAttributeEncode(dr["NodeName"].ToString()) + "\" onclick=\"SetNode('Item_" + dr["NodeID"].ToString() + "','" + dr["NodeID"].ToString() + "','" + GetParent(DataConverter.CLng(Node.Value)) + "')\" " + dis + tt + " value=\"" + dr["NodeID"].ToString() + "\"><img src=\"/Images/TreeLineImages/plus.gif\" border=\"0\" />";
                ss = ss + "<span>" + HttpUtility.HtmlEncode(dr["NodeName"].ToString()) + "</span>";//点击文本选择
                Node.Text = ss;
            }
            if (ShowType == "link")
            {
                ss = ss + "<input name=\"Item\" id=\"Item_" + dr["NodeID"].ToString() + "\" type=\"checkbox\" onclick=\"SetNode('Item_" + dr["NodeID"].ToString() + "','" + dr["NodeID"].ToString() + "','" + GetParent(DataConverter.CLng(Node.Value)) + "')\" " + dis + tt + " value=\"" + dr["NodeID"].ToString() + "\"><img src=\"/Images/TreeLineImages/plus.gif\" border=\"0\" />";
                ss = ss + "<span>" + HttpUtility.HtmlEncode(dr["NodeName"].ToString()) + "</span>";//点击文本选择
                Node.Text = ss;
            }
            Node.Target = "main_right";
            Nds.Add(Node);
            // With integer values this test passes only for NodeType 1, so only those nodes are
            // walked for children. The t argument is passed down unchanged.
            if (DataConverter.CLng(dr["NodeType"]) > 0 && DataConverter.CLng(dr["NodeType"]) < 2)
            {
                SetTree(Node.ChildNodes, DataConverter.CLng(Node.Value), t);
            }
        }
    }

    /// <summary>
    /// Despite the parameter name, the caller passes the node's own ID. The method recurses up
    /// through ParentID until it reaches a node whose ParentID is 0 or less, so the path runs from
    /// the top ancestor down. For example, "News" under a top node "Site" gives
    /// "Site&amp;gt;&amp;gt;News".
    /// </summary>
    private string GetParent(int ParentID)
    {
        string parentpath = "";

        EvreTix.Model.M_Node nodeinfo = bn.GetNodeXML(ParentID);
        if (nodeinfo.ParentID > 0)
        {
            // Each name is JavaScript-string encoded and then attribute encoded, because it lands
            // inside a quoted script argument within an onclick attribute. The separator shows as
            // ">>" once the attribute is decoded.
            parentpath = GetParent(nodeinfo.ParentID) + "&gt;&gt;" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(nodeinfo.NodeName));
        }
        else
        {
            parentpath = HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(nodeinfo.NodeName));
        }

        return parentpath;
    }


    /// <summary>
    /// 为Repeater取栏目前面的图标
    /// </summary>
    /// <param name="NodeName"></param>
    /// <param name="NodeID"></param>
    /// <param name="Depth"></param>
    /// <param name="NodeType"></param>
    /// <param name="ParentID"></param>
    public string GetIcon(string NodeName, string NodeID, string Depth, string NodeType, string ParentID)
    {
        string Icon = "";
        int _Depth = DataConverter.CLng(Depth);
        int _NodeType = DataConverter.CLng(NodeType);
        int _ParentID = DataConverter.CLng(ParentID);
        // The name is HTML-encoded once, before any branch uses it.
        NodeName = HttpUtility.HtmlEncode(NodeName);
        string dis = "";
        string tt = "";
        // The selected node is drawn both disabled and checked, so it shows as chosen and cannot
        // be cleared. The match is an exact string comparison.
        if (NodeID == SelectedNodeID.ToString())
        {
            dis = @"disabled=""disabled""  ";
        }
        if (NodeID == SelectedNodeID.ToString())
        {
            tt = " checked=\"checked\"";
        }

        // Depth d adds d-1 vertical line images and then a tee image. Depth 3 gives two lines and
        // one tee, and depth 0 gives no indent.
        if (_Depth > 0)
        {
            for (int i = 1; i <= _Depth - 1; i++)
            {
                Icon = Icon + "<img src=\"/Images/TreeLineImages/tree_line4.gif\" border=\"0\" width=\"19\" height=\"20\" />";
            }
            Icon = Icon + "<img src=\"/Images/TreeLineImages/t.gif\" border=\"0\" />";
        }
        // Nodes with any other NodeType get only the indent.
        if (_NodeType == 0 || _NodeType == 1)
        {
            // Node "0" gets a plain icon and name with no checkbox or link.
            if (NodeID != "0")
            {
                if (ShowType == "check")
                {
                    // The checkbox id joins the parent and node IDs, for example Item_4_12. Here
                    // SetNode gets the element itself and the node ID.
                    Icon = Icon + "<input name=\"Item\" id=\"Item_" + _ParentID + "_" + NodeID.ToString() + "\" type=\"checkbox\" onclick=\"SetNode(this," + NodeID + ")\" " + dis + tt + " value=\"" + NodeID + "\"><img src=\"/Images/TreeLineImages/plus.gif\" border=\"0\" />";
                    Icon = Icon + "<span>" + NodeName + "</span>";//点击文本选择
                }
                if (ShowType == "link")
                {
                    Icon = Icon + "<img src=\"/Images/TreeLineImages/plus.gif\" border=\"0\" /><a href='#' onclick=''>" + NodeName + "</a>";
                }
            }
            else
            {
                Icon = Icon + "<img src=\"/Images/TreeLineImages/plus.gif\" border=\"0\" />";
                Icon = Icon + "<span>" + NodeName + "</span>";//点击文本选择
            }
        }
        return Icon;
    }

    #endregion
}
