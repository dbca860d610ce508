<%@ Page Language="C#" CodeFile="AddProject.aspx.cs" Inherits="MIS_AddProject" %>
<html>
<head><meta charset="utf-8" /><title>添加项目</title></head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td>项目名称</td><td><asp:TextBox ID="TextProName" runat="server" /> <asp:Label ID="LblMessage" runat="server" /></td></tr>
            <tr><td>项目需求</td><td><asp:TextBox ID="TextProContent" runat="server" TextMode="MultiLine" /></td></tr>
            <tr><td>开始时间</td><td><asp:TextBox ID="TextStartDate" runat="server" /> (yyyy-MM-dd)</td></tr>
            <tr><td>完成时间</td><td><asp:TextBox ID="TextEndDate" runat="server" /> (yyyy-MM-dd)</td></tr>
            <tr><td>负责人</td><td><asp:TextBox ID="TextInputer" runat="server" /> (多人以逗号分隔)</td></tr>
            <tr><td>参与人</td><td><asp:TextBox ID="TextJoiner" runat="server" /> (多人以逗号分隔)</td></tr>
            <tr><td>项目级别</td><td><asp:DropDownList ID="DrProLevel" runat="server">
                <asp:ListItem Value="1">一般</asp:ListItem>
                <asp:ListItem Value="2">重要</asp:ListItem>
                <asp:ListItem Value="3">紧急</asp:ListItem>
            </asp:DropDownList></td></tr>
            <tr><td>评级</td><td><asp:DropDownList ID="DrProRate" runat="server">
                <asp:ListItem>1</asp:ListItem>
                <asp:ListItem>2</asp:ListItem>
                <asp:ListItem>3</asp:ListItem>
                <asp:ListItem>4</asp:ListItem>
                <asp:ListItem>5</asp:ListItem>
            </asp:DropDownList></td></tr>
            <tr><td>附件</td><td><asp:FileUpload ID="Files" runat="server" /> <asp:Label ID="lbMsg" runat="server" ForeColor="Red" /></td></tr>
        </table>
        <asp:Button ID="BtnSave" runat="server" Text="保存" OnClick="Button_Click" />
    </form>
</body>
</html>
