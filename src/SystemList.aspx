<%@ Page Language="C#" AutoEventWireup="true" CodeFile="SystemList.aspx.cs" Inherits="manage_Common_NodeList" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>选择节点</title>
    <script>
        var paths = {};
        // 勾选时加入NodeIDs，取消时移除；box为复选框或其ID，path为节点路径(树型时给出)
        function SetNode(box, id, path) {
            if (typeof box == "string") { box = document.getElementById(box); }
            var field = document.getElementById("NodeIDs");
            var ids = field.value ? field.value.split(",") : [];
            var i = ids.indexOf(String(id));
            if (i >= 0) { ids.splice(i, 1); }
            delete paths[id];
            if (box.checked) {
                ids.push(String(id));
                if (path) { paths[id] = path; }
            }
            field.value = ids.join(",");
            var names = [];
            for (var k in paths) { names.push(paths[k]); }
            document.getElementById("NodePaths").textContent = names.join("，");
            window.returnValue = field.value;
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <input type="hidden" id="NodeIDs" />
        <div id="NodePaths"></div>
        <asp:TreeView ID="tvNav" runat="server" EnableViewState="false" />
        <table id="nodeTBT" runat="server">
            <tr><td>
                <asp:Repeater ID="nodeRepeater" runat="server">
                    <ItemTemplate><div><%# GetIcon(Eval("NodeName","{0}"), Eval("NodeID","{0}"), Eval("Depth","{0}"), Eval("NodeType","{0}"), Eval("ParentID","{0}")) %></div></ItemTemplate>
                </asp:Repeater>
            </td></tr>
            <tr><td><input type="button" id="sureBtn" runat="server" visible="false" value="确定" onclick="window.close()" /></td></tr>
        </table>
    </form>
</body>
</html>
