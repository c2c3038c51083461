<%@ Page Language="C#" Inherits="sellerex.admin_index" %>
<html>
<head><title>【雪晖投票系统】后台管理</title></head>
<frameset cols="180,*">
<frame name="left" src="left.aspx">
<frame name="main" src="main.aspx">
</frameset>
</html>
