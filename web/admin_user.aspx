<%@ Page Language="C#" Inherits="sellerex.admin_user" %>
<html>
<head><% sellerex.function.header(Response); %><title>管理投票用户</title></head>
<body>
<form id="form1" runat="server">
<table width="100%" border="1" cellpadding="5" cellspacing="1" style="border-collapse: collapse">
<tr id="TableTitle2"><th><%= GetKValue() %><% if (!String.IsNullOrEmpty(Request["sid"])) { %>：<%= GetSubject() %><% } %></th></tr>
<tr><td>姓名：<input type="text" name="k" value="<%= Server.HtmlEncode(Request["k"]) %>"> <asp:Button ID="SearchUser" runat="server" Text="搜 索" CssClass="btn" OnClick="SearchUser_Click" /></td></tr>
</table>
<asp:DataGrid ID="table2" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" ShowFooter="true" Width="100%"
    OnItemCreated="table2_ItemCreated" OnPageIndexChanged="table2_PageIndexChanged">
<Columns>
<asp:TemplateColumn>
<HeaderTemplate><asp:CheckBox ID="ChooseAllHeader" runat="server" AutoPostBack="true" Text="全选" /></HeaderTemplate>
<ItemTemplate><asp:CheckBox ID="chkItem" runat="server" ToolTip='<%# Eval("id") %>' /></ItemTemplate>
<FooterTemplate><asp:CheckBox ID="ChooseAllFooter" runat="server" AutoPostBack="true" Text="全选" /></FooterTemplate>
</asp:TemplateColumn>
<asp:BoundColumn DataField="name" HeaderText="姓名" />
<asp:BoundColumn DataField="sex" HeaderText="性别" />
<asp:BoundColumn DataField="Tel" HeaderText="电话" />
<asp:BoundColumn DataField="Email" HeaderText="邮箱" />
<asp:TemplateColumn HeaderText="操作"><ItemTemplate>
<a href="admin_userinfo.aspx?id=<%# Eval("id") %>">详细</a>
<a href="admin_user.aspx?act=del&id=<%# Eval("id") %>" onclick="return confirm('删除这个用户?')">删除</a>
</ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<p><asp:Button ID="DelChoose" runat="server" Text="删除所选" CssClass="btn" OnClick="DelChoose_Click" />
共 <asp:Label ID="records" runat="server" /> 条记录 共 <asp:Label ID="pages" runat="server" /> 页 当前第 <asp:Label ID="curpage" runat="server" /> 页
<asp:LinkButton ID="first" runat="server" CommandArgument="FIRST" OnClick="first_Click">首页</asp:LinkButton>
<asp:LinkButton ID="prev" runat="server" CommandArgument="PREV" OnClick="first_Click">上一页</asp:LinkButton>
<asp:LinkButton ID="next" runat="server" CommandArgument="NEXT" OnClick="first_Click">下一页</asp:LinkButton>
<asp:LinkButton ID="last" runat="server" CommandArgument="LAST" OnClick="first_Click">尾页</asp:LinkButton></p>
</form>
</body>
</html>
