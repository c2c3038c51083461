<%@ Page Language="C#" Inherits="sellerex.admin_subject_add" %>
<html>
<head><% sellerex.function.header(Response); %><title>添加投票主题</title></head>
<body>
<form id="form1" runat="server">
<table width="60%" border="1" align="center" cellpadding="5" cellspacing="1" style="border-collapse: collapse">
<tr id="TableTitle2"><th colspan="2">添加投票主题</th></tr>
<tr><td align="right">投票主题：</td><td><input type="text" name="subject" size="40"></td></tr>
<tr><td align="right">截止时间：</td><td><input type="text" name="qx" size="20"> 如 2027-01-31 或 2027-01-31 18:00</td></tr>
<tr><td colspan="2" align="center"><asp:Button ID="submit" runat="server" Text="添 加" CssClass="btn" OnClick="submit_Click" /></td></tr>
</table>
</form>
</body>
</html>
