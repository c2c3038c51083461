<%@ Page Language="C#" Inherits="sellerex.admin_system" %>
<html>
<head><% sellerex.function.header(Response); %><title>系统设置</title></head>
<body>
<form id="form1" runat="server">
<table width="70%" border="1" align="center" cellpadding="5" cellspacing="1" style="border-collapse: collapse">
<tr id="TableTitle2"><th colspan="2">系统设置</th></tr>
<tr><td align="right">网站名称：</td><td><input type="text" name="WebName" size="40" value="<%= Server.HtmlEncode(WebName()) %>"></td></tr>
<tr><td align="right">网站地址：</td><td><input type="text" name="WebUrl" size="40" value="<%= Server.HtmlEncode(WebUrl()) %>"></td></tr>
<tr><td align="right">投票系统地址：</td><td><input type="text" name="SystemUrl" size="40" value="<%= Server.HtmlEncode(SystemUrl()) %>"></td></tr>
<tr><td align="right">限制IP重复投票：</td><td><select name="restrictIP"><option value="True" <%= RestrictIP("True") %>>是</option><option value="False" <%= RestrictIP("False") %>>否</option></select></td></tr>
<tr><td align="right">允许查看结果：</td><td><select name="AllowView"><option value="True" <%= AllowView("True") %>>是</option><option value="False" <%= AllowView("False") %>>否</option></select></td></tr>
<tr><td align="right">同一IP间隔(小时)：</td><td><select name="refuseTime"><% foreach (string h in new string[] { "1", "6", "12", "24", "48" }) { %><option value="<%= h %>" <%= RefuseTime(h) %>><%= h %></option><% } %></select></td></tr>
<tr><td align="right">填写用户信息：</td><td><select name="getuserinfo"><option value="True" <%= UserInfo("True") %>>是</option><option value="False" <%= UserInfo("False") %>>否</option></select></td></tr>
<tr><td colspan="2" align="center"><asp:Button ID="btn" runat="server" Text="保 存" CssClass="btn" OnClick="btn_Click" /></td></tr>
</table>
</form>
</body>
</html>
