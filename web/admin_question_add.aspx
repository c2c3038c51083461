<%@ Page Language="C#" Inherits="sellerex.admin_question_add" %>
<html>
<head><% sellerex.function.header(Response); %><title>添加投票答案</title></head>
<body>
<form id="form1" runat="server">
<table width="60%" border="1" align="center" cellpadding="5" cellspacing="1" style="border-collapse: collapse">
<tr id="TableTitle2"><th colspan="2">添加投票答案</th></tr>
<tr><td align="right">问题编号：</td><td><input type="text" name="tid" value="<%= Server.HtmlEncode(Request["tid"]) %>"></td></tr>
<tr><td align="right">答案：</td><td><input type="text" name="question" size="40"></td></tr>
<tr><td align="right">票数：</td><td><input type="text" name="ps" value="0"></td></tr>
<tr><td colspan="2" align="center"><asp:Button ID="submit" runat="server" Text="添 加" CssClass="btn" OnClick="submit_Click" /></td></tr>
</table>
</form>
</body>
</html>
