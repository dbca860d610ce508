<%-- Stand-in for the larger program's sign-in: checks a user name and password against the Users table and signs the user in with forms authentication. --%>
<%@ Page Language="C#" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.Data.SqlClient" %>
<script runat="server">
    protected void BtnLogin_Click(object sender, EventArgs e)
    {
        DataTable dt = ZoomLa.SQLDAL.SqlHelper.ExecuteTable("SELECT UserID FROM Users WHERE UserName=@UserName AND UserPwd=@UserPwd",
            new SqlParameter("UserName", TxtUserName.Text.Trim()),
            new SqlParameter("UserPwd", FormsAuthentication.HashPasswordForStoringInConfigFile(TxtPassword.Text, "MD5")));
        if (dt.Rows.Count > 0)
            FormsAuthentication.RedirectFromLoginPage(dt.Rows[0]["UserID"].ToString(), false);
        else
            LblMessage.Text = "用户名或密码错误";
    }
</script>
<html>
<head><meta charset="utf-8" /><title>登录</title></head>
<body>
    <form id="form1" runat="server">
        用户名 <asp:TextBox ID="TxtUserName" runat="server" /><br />
        密码 <asp:TextBox ID="TxtPassword" runat="server" TextMode="Password" /><br />
        <asp:Button ID="BtnLogin" runat="server" Text="登录" OnClick="BtnLogin_Click" />
        <asp:Label ID="LblMessage" runat="server" ForeColor="Red" />
    </form>
</body>
</html>
