<%@ Page Language="C#" Inherits="sellerex.vcode" %>
<html>
<head><% sellerex.function.header(Response); %><title>投票代码</title></head>
<body>
<form id="form1" runat="server">
<table width="80%" border="1" align="center" cellpadding="5" cellspacing="1" style="border-collapse: collapse">
<tr id="TableTitle2"><th>投票代码</th></tr>
<tr><td>投票地址：<a href="<%= SystemUrl() %>" target="_blank"><%= SystemUrl() %></a></td></tr>
<tr><td>把下面的代码粘贴到您的网页中：<br/>
<textarea cols="80" rows="3"><%= Server.HtmlEncode("<iframe src=\"" + SystemUrl() + "\" width=\"100%\" height=\"400\" frameborder=\"0\"></iframe>") %></textarea></td></tr>
</table>
</form>
</body>
</html>
