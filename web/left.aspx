<%@ Page Language="C#" Inherits="sellerex.left" %>
<html>
<head><% sellerex.function.header(Response); %><title>菜单</title></head>
<body>
<table width="100%" border="1" cellpadding="5" cellspacing="1" style="border-collapse: collapse">
<tr id="TableTitle2"><th>管理菜单</th></tr>
<tr><td><a href="admin_subject_add.aspx" target="main">添加投票主题</a></td></tr>
<tr><td><a href="admin_subject.aspx" target="main">管理投票主题</a></td></tr>
<tr><td><a href="admin_title.aspx" target="main">管理投票问题</a></td></tr>
<tr><td><a href="admin_question.aspx" target="main">管理投票答案</a></td></tr>
<tr><td><a href="admin_user.aspx" target="main">管理投票用户</a></td></tr>
<tr><td><a href="admin_system.aspx" target="main">系统设置</a></td></tr>
<tr><td><a href="admin_admin.aspx" target="main">修改管理员</a></td></tr>
<tr><td><a href="login.aspx?XHType=logout" target="_top">退出登录</a></td></tr>
</table>
</body>
</html>
