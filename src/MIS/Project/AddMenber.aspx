<%@ Page Language="C#" Inherits="ASP.MIS_Project_AddMenber" %>
<html>
<head><meta charset="utf-8" /><title>添加成员</title></head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>
