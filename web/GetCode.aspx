<%@ Page Language="C#" Inherits="sellerex.GetCode" %>
