<%@ Page Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" CodeFile="SystemFinger.aspx.cs" Inherits="manage_Common_SystemFinger" Title="服务器信息总览" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <table class="table">
        <caption>服务器信息总览</caption>
        <tr><td>服务器名称</td><td><asp:Label ID="lbServerName" runat="server" /></td></tr>
        <tr><td>服务器IP</td><td><asp:Label ID="lbIp" runat="server" /></td></tr>
        <tr><td>站点域</td><td><asp:Label ID="lbDomain" runat="server" /></td></tr>
        <tr><td>服务器端口</td><td><asp:Label ID="lbPort" runat="server" /></td></tr>
        <tr><td>IIS版本</td><td><asp:Label ID="lbIISVer" runat="server" /></td></tr>
        <tr><td>站点的物理路径</td><td><asp:Label ID="lbPhPath" runat="server" /></td></tr>
        <tr><td>操作系统</td><td><asp:Label ID="lbOperat" runat="server" /></td></tr>
        <tr><td>系统目录</td><td><asp:Label ID="lbSystemPath" runat="server" /></td></tr>
        <tr><td>解析超时</td><td><asp:Label ID="lbTimeOut" runat="server" /></td></tr>
        <tr><td>系统语言</td><td><asp:Label ID="lbLan" runat="server" /></td></tr>
        <tr><td>.net版本</td><td><asp:Label ID="lbAspnetVer" runat="server" /></td></tr>
        <tr><td>系统当前时间</td><td><asp:Label ID="lbCurrentTime" runat="server" /></td></tr>
        <tr><td>IE版本</td><td><asp:Label ID="lbIEVer" runat="server" /></td></tr>
        <tr><td>服务器上次启动至今</td><td><asp:Label ID="lbServerLastStartToNow" runat="server" /></td></tr>
        <tr><td>逻辑盘</td><td><asp:Label ID="lbLogicDriver" runat="server" /></td></tr>
        <tr><td>cpu个数</td><td><asp:Label ID="lbCpuNum" runat="server" /></td></tr>
        <tr><td>cpu类型</td><td><asp:Label ID="lbCpuType" runat="server" /></td></tr>
        <tr><td>进程工作集</td><td><asp:Label ID="lbMemory" runat="server" /></td></tr>
        <tr><td>程序占用内存</td><td><asp:Label ID="lbMemoryPro" runat="server" /></td></tr>
        <tr><td>占用内存</td><td><asp:Label ID="lbMemoryNet" runat="server" /></td></tr>
        <tr><td>cpu占用时间</td><td><asp:Label ID="lbCpuNet" runat="server" /></td></tr>
        <tr><td>当前Session总数</td><td><asp:Label ID="lbSessionNum" runat="server" /></td></tr>
        <tr><td>本人SessionID</td><td><asp:Label ID="lbSession" runat="server" /></td></tr>
        <tr><td>用户名</td><td><asp:Label ID="lbUser" runat="server" /></td></tr>
    </table>
</asp:Content>
