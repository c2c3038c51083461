<%@ Page Language="C#" Inherits="sellerex.admin_subject_modify" %>
<html>
<head><% sellerex.function.header(Response); %><title>修改投票主题</title></head>
<body>
<form id="form1" runat="server">
<table width="60%" border="1" align="center" cellpadding="5" cellspacing="1" style="border-collapse: collapse">
<tr id="TableTitle2"><th colspan="2">修改投票主题</th></tr>
<tr><td align="right">投票主题：</td><td><asp:TextBox ID="subject" runat="server" Columns="40" />
<asp:RequiredFieldValidator ID="validateSubject" runat="server" ControlToValidate="subject" ErrorMessage="主题不能为空" /></td></tr>
<tr><td align="right">截止时间：</td><td><asp:TextBox ID="qx" runat="server" />
<asp:RequiredFieldValidator ID="validateQx" runat="server" ControlToValidate="qx" ErrorMessage="截止时间不能为空" /></td></tr>
<tr><td colspan="2" align="center"><asp:Button ID="save" runat="server" Text="保 存" CssClass="btn" OnClick="save_Click" /></td></tr>
</table>
</form>
</body>
</html>
