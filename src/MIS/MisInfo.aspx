<%@ Page Language="C#" CodeFile="MisInfo.aspx.cs" Inherits="MIS_MisInfo" %>
<html>
<head><meta charset="utf-8" /><title>协商</title></head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><th>ID</th><th>标题</th><th>状态</th><th>操作</th></tr>
            <asp:Repeater ID="Repeater1" runat="server" OnItemDataBound="Repeater1_ItemBind" OnItemCommand="Repeater1_ItemCommand">
                <ItemTemplate>
                    <tr>
                        <td><%# Eval("ID") %></td>
                        <td><%# Eval("Title") %></td>
                        <td><%# GetStatus(Convert.ToInt32(Eval("Status"))) %></td>
                        <td><asp:LinkButton ID="lbt" runat="server" CommandName="chStatus" CommandArgument='<%# Eval("ID") %>' /></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        共 <asp:Label ID="Allnum" runat="server" /> 条
        <asp:Label ID="Toppage" runat="server" /> <asp:Label ID="Nextpage" runat="server" />
        <asp:Label ID="Downpage" runat="server" /> <asp:Label ID="Endpage" runat="server" />
        页次 <asp:Label ID="Nowpage" runat="server" />/<asp:Label ID="PageSize" runat="server" />页
        <asp:Label ID="pagess" runat="server" />条/页
        转到 <asp:DropDownList ID="DropDownList1" runat="server" onchange="var q=new URLSearchParams(location.search);q.delete('Currentpage');q.set('CurrentPage',this.value);location.search=q" />页
    </form>
</body>
</html>
