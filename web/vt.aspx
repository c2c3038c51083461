<%@ Page Language="C#" Inherits="sellerex.vt" %>
<html>
<head><% sellerex.function.header(Response); %><title><%= subject %> 投票结果</title></head>
<body>
<table width="80%" border="1" align="center" cellpadding="5" cellspacing="1" style="border-collapse: collapse">
<tr id="TableTitle2"><th colspan="3"><%= subject %> 投票结果</th></tr>
<% foreach (System.Data.DataRow title in titles.Rows) { int i = 0; %>
<tr><td colspan="3"><b><%= title["title"] %></b> 共 <%= title["vcount"] %> 票</td></tr>
<% foreach (System.Data.DataRow answer in AnswersOf(title)) { int percent = Percent(answer["ps"], title["vcount"]); %>
<tr><td width="30%"><%= answer["question"] %></td>
<td><div style="width:<%= percent %>%; background:<%= ShowColor(i++) %>;">&nbsp;</div></td>
<td width="20%" class="result"><%= answer["ps"] %> 票 <%= percent %>%</td></tr>
<% } } %>
</table>
</body>
</html>
