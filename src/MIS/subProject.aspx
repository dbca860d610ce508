<%@ Page Language="C#" Inherits="ASP.MIS_subProject" %>
<html>
<head><meta charset="utf-8" /><title>子项目</title></head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><th>ID</th><th>项目名称</th><th>创建人</th></tr>
            <asp:Repeater ID="Repeater1" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><%# Eval("ID") %></td>
                        <td><a href="ProjectView.aspx?ID=<%# Eval("ID") %>"><%# HttpUtility.HtmlEncode(Eval("Name")) %></a></td>
                        <td><%# GetUName(Convert.ToInt32(Eval("UserID"))) %></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        共 <asp:Label ID="Allnum" runat="server" /> 个子项目
        <asp:Label ID="Toppage" runat="server" /> <asp:Label ID="Nextpage" runat="server" />
        <asp:Label ID="Downpage" runat="server" /> <asp:Label ID="Endpage" runat="server" />
        页次 <asp:Label ID="Nowpage" runat="server" />/<asp:Label ID="PageSize" runat="server" />页
        <asp:Label ID="pagess" runat="server" />个/页
        转到 <asp:DropDownList ID="DropDownList1" runat="server" onchange="var q=new URLSearchParams(location.search);q.delete('Currentpage');q.set('CurrentPage',this.value);location.search=q" />页
    </form>
</body>
</html>
