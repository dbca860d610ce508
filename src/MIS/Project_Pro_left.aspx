<%@ Page Language="C#" CodeFile="Project_Pro_left.aspx.cs" Inherits="MIS_Project_Pro_left" %>
<html>
<head><meta charset="utf-8" /><title>项目</title></head>
<body>
    <form id="form1" runat="server">
        <asp:TreeView ID="TreeView1" runat="server" Target="mainFrame" />
    </form>
</body>
</html>
