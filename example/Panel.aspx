<%@ Page Language="C#" ContentType="text/html; charset=utf-8" %>
<%@ Register TagPrefix="w" Namespace="TaldeTro.Web.UI.WebControls" Assembly="WebControls" %>
<html>
<body>
<form runat="server">
<w:PanelControl id="News" runat="server" Title="公司新闻" Width="400px">
	<p id="content">今天公司发布了新的产品。</p>
	<asp:Label id="Note" runat="server" Text="欢迎访问" />
</w:PanelControl>
</form>
</body>
</html>
