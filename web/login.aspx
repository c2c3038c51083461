<%@ Page Language="C#" Inherits="sellerex._Default" %>
<html>
<head><% sellerex.function.header(Response); %><title>【雪晖投票系统】后台管理登录</title></head>
<body>
<form id="form1" runat="server">
<table width="40%" border="1" align="center" cellpadding="5" cellspacing="1" bgcolor="#BFDFFF" style="border-collapse: collapse; margin-top:50px;">
<tr id="TableTitle2"><th colspan="2">【雪晖投票系统】后台管理登录</th></tr>
<tr><td width="40%" align="right" bgcolor="#ECF5FF"><b>用户名：</b></td><td bgcolor="#ECF5FF"><input type="text" name="username"></td></tr>
<tr><td align="right" bgcolor="#ECF5FF"><b>密&nbsp; 码：</b></td><td bgcolor="#ECF5FF"><input type="password" name="password"></td></tr>
<tr><td align="right" bgcolor="#ECF5FF"><b>验证码：</b></td><td bgcolor="#ECF5FF"><input type="text" name="yz" size="8"> <img src="GetCode.aspx" alt="验证码" onclick="this.src='GetCode.aspx?'+Math.random()"></td></tr>
<tr><td colspan="2" align="center" bgcolor="#ECF5FF"><asp:Button ID="login" runat="server" Text="登 陆" CssClass="btn" OnClick="login_Click" /> <input class="btn" type="reset" value="取 消"></td></tr>
</table>
</form>
</body>
</html>
