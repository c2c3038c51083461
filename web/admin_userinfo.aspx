<%@ Page Language="C#" Inherits="sellerex.admin_userinfo" %>
<html>
<head><% sellerex.function.header(Response); %><title>用户详细信息</title></head>
<body>
<form id="form1" runat="server">
<table width="60%" border="1" align="center" cellpadding="5" cellspacing="1" style="border-collapse: collapse">
<tr id="TableTitle2"><th>用户详细信息</th></tr>
<tr><td><asp:DataGrid ID="table1" runat="server" ShowHeader="false" Width="100%" /></td></tr>
</table>
</form>
</body>
</html>
