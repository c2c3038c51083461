<%@ Page Language="C#" Inherits="sellerex.admin_question" %>
<html>
<head><% sellerex.function.header(Response); %><title>管理投票答案</title></head>
<body>
<form id="xhh" runat="server">
<table width="100%" border="1" cellpadding="5" cellspacing="1" style="border-collapse: collapse">
<tr id="TableTitle2"><th>所有投票答案</th></tr>
<tr><td>答案：<input type="text" name="k" value="<%= Server.HtmlEncode(Request["k"]) %>"> <asp:Button ID="search" runat="server" Text="搜 索" CssClass="btn" OnClick="search_Click" /></td></tr>
</table>
<asp:DataGrid ID="table2" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" ShowFooter="true" Width="100%"
    OnItemCreated="table2_ItemCreated" OnPageIndexChanged="table2_PageIndexChanged">
<Columns>
<asp:TemplateColumn>
<HeaderTemplate><asp:CheckBox ID="headerchk" runat="server" AutoPostBack="true" Text="全选" /></HeaderTemplate>
<ItemTemplate><asp:CheckBox ID="choosechk" runat="server" ToolTip='<%# Eval("id") %>' /></ItemTemplate>
<FooterTemplate><asp:CheckBox ID="footerchk" runat="server" AutoPostBack="true" Text="全选" /></FooterTemplate>
</asp:TemplateColumn>
<asp:BoundColumn DataField="question" HeaderText="投票答案" />
<asp:BoundColumn DataField="ps" HeaderText="票数" />
<asp:TemplateColumn HeaderText="所属主题"><ItemTemplate><%# GetSubject(Eval("id").ToString()) %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="所属问题"><ItemTemplate><%# GetTitle(Eval("id").ToString()) %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作"><ItemTemplate>
<a href="admin_question_modify.aspx?id=<%# Eval("id") %>&tid=<%# Eval("tid") %>">修改</a>
<a href="admin_question.aspx?act=del&id=<%# Eval("id") %>" onclick="return confirm('删除这个答案?')">删除</a>
</ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<p><asp:Button ID="del" runat="server" Text="删除所选" CssClass="btn" OnClick="del_Click" />
共 <asp:Label ID="recordlbl" runat="server" /> 条记录 共 <asp:Label ID="pageslbl" runat="server" /> 页 当前第 <asp:Label ID="pagelbl" runat="server" /> 页
<asp:LinkButton ID="first" runat="server" CommandArgument="FIRST" OnClick="first_Click">首页</asp:LinkButton>
<asp:LinkButton ID="prev" runat="server" CommandArgument="PREV" OnClick="first_Click">上一页</asp:LinkButton>
<asp:LinkButton ID="next" runat="server" CommandArgument="NEXT" OnClick="first_Click">下一页</asp:LinkButton>
<asp:LinkButton ID="last" runat="server" CommandArgument="LAST" OnClick="first_Click">尾页</asp:LinkButton></p>
</form>
</body>
</html>
