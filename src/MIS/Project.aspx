<%@ Page Language="C#" CodeFile="Project.aspx.cs" Inherits="MIS_Project" %>
<html>
<head><meta charset="utf-8" /><title>项目列表</title></head>
<body>
    <form id="form1" runat="server">
        <a href="AddProject.aspx" target="_top">添加项目</a>
        <table>
            <tr><th>ID</th><th>项目名称</th><th>创建人</th><th>操作</th></tr>
            <asp:Repeater ID="Repeater1" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><%# Eval("ID") %></td>
                        <td><a href="ProjectView.aspx?ID=<%# Eval("ID") %>"><%# HttpUtility.HtmlEncode(Eval("Name")) %></a></td>
                        <td><%# GetUName(Convert.ToInt32(Eval("UserID"))) %></td>
                        <td>
                            <a href="AddProject.aspx?ID=<%# Eval("ID") %>" target="_top">修改</a>
                            <a href="Project_Menber.aspx?ID=<%# Eval("ID") %>">成员</a>
                            <a href="subProject.aspx?Pid=<%# Eval("ID") %>">子项目</a>
                            <a href="MisInfo.aspx?ProID=<%# Eval("ID") %>">协商</a>
                        </td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        共 <asp:Label ID="Allnum" runat="server" /> 个项目
        <asp:Label ID="Toppage" runat="server" /> <asp:Label ID="Nextpage" runat="server" />
        <asp:Label ID="Downpage" runat="server" /> <asp:Label ID="Endpage" runat="server" />
        页次 <asp:Label ID="Nowpage" runat="server" />/<asp:Label ID="PageSize" runat="server" />页
        <asp:Label ID="pagess" runat="server" />个/页
        转到 <asp:DropDownList ID="DropDownList1" runat="server" onchange="var q=new URLSearchParams(location.search);q.delete('Currentpage');q.set('CurrentPage',this.value);location.search=q" />页
    </form>
</body>
</html>
