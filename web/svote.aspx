<%@ Page Language="C#" Inherits="sellerex.svote" %>
<html>
<head><% sellerex.function.header(Response); %><title><%= subject %></title></head>
<body>
<table width="40%" border="0" align="center" cellpadding="5" cellspacing="1" bgcolor="#BBDDFF" style="border-collapse: collapse; margin-top:50px;">
<tr><td bgcolor="#ECF5FF" align="center" height="100"><label id="msg">您的投票已经成功提交，谢谢参与！</label><br/><br/>
<a href="vt.aspx?sid=<%= Request["sid"] %>">查看结果</a></td></tr>
</table>
</body>
</html>
