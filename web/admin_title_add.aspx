<%@ Page Language="C#" Inherits="sellerex.admin_title_add" %>
<html>
<head><% sellerex.function.header(Response); %><title>添加投票问题</title></head>
<body>
<form id="form1" runat="server">
<table width="60%" border="1" align="center" cellpadding="5" cellspacing="1" style="border-collapse: collapse">
<tr id="TableTitle2"><th colspan="2">添加投票问题</th></tr>
<tr><td align="right">主题编号：</td><td><input type="text" name="sid" value="<%= Server.HtmlEncode(Request["sid"]) %>"></td></tr>
<tr><td align="right">问题：</td><td><input type="text" name="title" size="40"></td></tr>
<tr><td align="right">选择方式：</td><td><select name="ms"><option value="1">单选</option><option value="2">多选</option></select></td></tr>
<tr><td align="right">排列方式：</td><td><select name="listType"><option value="1">横向排列</option><option value="2">每行一个答案</option></select></td></tr>
<tr><td align="right">每行答案数：</td><td><select name="listRows"><% for (int i = 1; i <= 20; i++) { %><option value="<%= i %>"><%= i %></option><% } %></select></td></tr>
<tr><td colspan="2" align="center"><asp:Button ID="submit" runat="server" Text="添 加" CssClass="btn" OnClick="submit_Click" /></td></tr>
</table>
</form>
</body>
</html>
