<%@ Page Language="C#" Inherits="sellerex.main" %>
<html>
<head><% sellerex.function.header(Response); %><title>【雪晖投票系统】</title></head>
<body>
<p>欢迎 <%= Session["admin"] %> 使用【雪晖投票系统】后台管理，请从左边的菜单选择操作。</p>
</body>
</html>
