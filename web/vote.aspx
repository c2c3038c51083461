<%@ Page Language="C#" Inherits="sellerex.vote1" %>
<html>
<head><% sellerex.function.header(Response); %><title><%= subject %></title></head>
<body>
<form method="post" action="svote.aspx?sid=<%= Request["sid"] %>">
<table width="80%" border="1" align="center" cellpadding="5" cellspacing="1" style="border-collapse: collapse">
<tr id="TableTitle2"><th><%= subject %></th></tr>
<% int n = 0; foreach (System.Data.DataRow title in titles.Rows) { %>
<tr><td><b><%= ++n %>. <%= title["title"] %></b></td></tr>
<tr><td><%= ShowAnswers(title) %></td></tr>
<% } %>
<% if (cfg.getUserInfo()) { %>
<tr><td>姓名：<input type="text" name="name"> 性别：<select name="sex"><option value="男">男</option><option value="女">女</option></select>
身份证号码：<input type="text" name="IdCard"><br/>电话：<input type="text" name="Tel"> 地址：<input type="text" name="Address" size="40">
邮箱：<input type="text" name="Email"><br/>备注：<textarea name="Content" cols="60" rows="3"></textarea></td></tr>
<% } %>
<tr><td align="center"><input type="submit" class="btn" value="投票"> <a href="vt.aspx?sid=<%= Request["sid"] %>" target="_blank">查看结果</a></td></tr>
</table>
</form>
<p align="center"><a href="<%= cfg.getWebUrl() %>"><%= cfg.getWebName() %></a></p>
</body>
</html>
