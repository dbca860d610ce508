<%@ Page Language="C#" CodeFile="ProjectView.aspx.cs" Inherits="MIS_ProjectView" %>
<html>
<head><meta charset="utf-8" /><title>查看项目</title></head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td>项目名称</td><td><asp:Label ID="lblProName" runat="server" /></td></tr>
            <tr><td>负责人</td><td><asp:Label ID="lblLeader" runat="server" /></td></tr>
            <tr><td>项目级别</td><td><asp:Label ID="lblLevel" runat="server" /></td></tr>
            <tr><td>评级</td><td><asp:Label ID="lblRating" runat="server" /></td></tr>
            <tr><td>项目状态</td><td><asp:Label ID="lblProStatus" runat="server" /></td></tr>
            <tr><td>开始时间</td><td><asp:Label ID="lblBeginTime" runat="server" /></td></tr>
            <tr><td>完成时间</td><td><asp:Label ID="lblCompletionTime" runat="server" /></td></tr>
            <tr><td>项目需求</td><td><asp:Label ID="lblRequirements" runat="server" /></td></tr>
        </table>
    </form>
</body>
</html>
