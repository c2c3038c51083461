<%@ Page Language="C#" Inherits="sellerex.admin_admin" %>
<html>
<head><% sellerex.function.header(Response); %><title>修改管理员</title></head>
<body>
<form id="form1" runat="server">
<table width="60%" border="1" align="center" cellpadding="5" cellspacing="1" style="border-collapse: collapse">
<tr id="TableTitle2"><th colspan="2">修改管理员</th></tr>
<tr><td align="right">用户名：</td><td><input type="text" name="username" value="<%= Server.HtmlEncode(cfg.getUsername()) %>"></td></tr>
<tr><td align="right">密码：</td><td><input type="password" name="password"></td></tr>
<tr><td colspan="2" align="center"><asp:Button ID="submit" runat="server" Text="保 存" CssClass="btn" OnClick="submit_Click" /></td></tr>
</table>
</form>
</body>
</html>
