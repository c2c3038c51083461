<%@ Page Language="C#" Inherits="sellerex.admin_subject" %>
<html>
<head><% sellerex.function.header(Response); %><title>管理投票主题</title></head>
<body>
<form id="form1" runat="server">
<table width="100%" border="1" cellpadding="5" cellspacing="1" style="border-collapse: collapse">
<tr id="TableTitle2"><th><%= SearchSubject(k.Text) %></th></tr>
<tr><td>主题：<asp:TextBox ID="k" runat="server" /> <asp:Button ID="Search" runat="server" Text="搜 索" CssClass="btn" OnClick="Search_Click" /></td></tr>
</table>
<asp:DataGrid ID="datagrid1" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" ShowFooter="true" Width="100%"
    OnItemCreated="datagrid1_ItemCreated" OnPageIndexChanged="datagrid1_PageIndexChanged">
<HeaderStyle CssClass="TableTitle2" />
<Columns>
<asp:TemplateColumn>
<HeaderTemplate><asp:CheckBox ID="choose" runat="server" AutoPostBack="true" Text="全选" /></HeaderTemplate>
<ItemTemplate><asp:CheckBox ID="IDchk" runat="server" ToolTip='<%# Eval("id") %>' /></ItemTemplate>
<FooterTemplate><asp:CheckBox ID="chooseF" runat="server" AutoPostBack="true" Text="全选" /></FooterTemplate>
</asp:TemplateColumn>
<asp:BoundColumn DataField="subject" HeaderText="投票主题" />
<asp:BoundColumn DataField="qx" HeaderText="截止时间" />
<asp:TemplateColumn HeaderText="状态"><ItemTemplate><%# Invalid(Convert.ToDateTime(Eval("qx"))) %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作"><ItemTemplate>
<a href="admin_subject_modify.aspx?id=<%# Eval("id") %>">修改</a>
<a href="admin_subject.aspx?act=del&id=<%# Eval("id") %>" onclick="return confirm('删除这个主题和它的全部问题?')">删除</a>
<a href="admin_subject.aspx?act=delps&id=<%# Eval("id") %>" onclick="return confirm('清空这个主题的投票?')">清空投票</a>
<a href="admin_title.aspx?sid=<%# Eval("id") %>">问题</a>
<a href="admin_title_add.aspx?sid=<%# Eval("id") %>">添加问题</a>
<a href="admin_user.aspx?sid=<%# Eval("id") %>">投票用户</a>
<a href="vcode.aspx?id=<%# Eval("id") %>">投票代码</a>
</ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<p><asp:Button ID="DelChoosed" runat="server" Text="删除所选" CssClass="btn" OnClick="DelChoosed_Click" />
共 <asp:Label ID="records" runat="server" /> 条记录 共 <asp:Label ID="pages" runat="server" /> 页 当前第 <asp:Label ID="curpage" runat="server" /> 页
<asp:LinkButton ID="First" runat="server" CommandArgument="FIRST" OnClick="First_Click">首页</asp:LinkButton>
<asp:LinkButton ID="Prev" runat="server" CommandArgument="PREV" OnClick="First_Click">上一页</asp:LinkButton>
<asp:LinkButton ID="Next" runat="server" CommandArgument="NEXT" OnClick="First_Click">下一页</asp:LinkButton>
<asp:LinkButton ID="Last" runat="server" CommandArgument="LAST" OnClick="First_Click">尾页</asp:LinkButton></p>
</form>
</body>
</html>
