<%@ Page Language="C#" CodeFile="Project_Menber.aspx.cs" Inherits="MIS_Project_Menber" %>
<html>
<head><meta charset="utf-8" /><title>项目成员</title></head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><th>角色</th><th>姓名</th><th>操作</th></tr>
            <asp:Repeater ID="Repeater1" runat="server" OnItemDataBound="Repeater1_ItemDataBound" OnItemCommand="Repeater1_ItemCommand">
                <ItemTemplate>
                    <tr>
                        <td><%# Eval("joke") %></td>
                        <td><%# HttpUtility.HtmlEncode(Eval("name")) %></td>
                        <td>
                            <asp:HiddenField ID="val" runat="server" Value='<%# Eval("val") %>' />
                            <asp:LinkButton ID="lbDel" runat="server" CommandName="Del" CommandArgument='<%# Eval("val") %>'><asp:Label ID="wdo" runat="server" Text="删除" /></asp:LinkButton>
                        </td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
    </form>
</body>
</html>
