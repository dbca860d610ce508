<%@ Page Language="C#" %>
<html>
<head><meta charset="utf-8" /><title>项目管理</title></head>
<frameset cols="200,*">
    <frame src="Project_Pro_left.aspx" name="leftFrame" />
    <frame src="Project.aspx" name="mainFrame" />
</frameset>
</html>
