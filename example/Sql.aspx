<%@ Page Language="C#" ContentType="text/html; charset=utf-8" %>
<%@ Import Namespace="TaldeTro.ImportExportLibrary" %>
<%@ Register TagPrefix="t" Namespace="TaldeTro.Web.UI.WebControl" Assembly="WebControls" %>
<script runat="server">
	void Page_Load(object sender, EventArgs e)
	{
		if (!IsPostBack)
			Grid.DataBind("select Id, Name from Employees", MyConstant.DravinixConnectString);
	}
</script>
<html>
<body>
<form runat="server">
<t:AutoSortablePageableGrid id="Grid" runat="server" AutoGenerateColumns="false" PageSize="5" HasPageBar="true" DefaultSortString="Id" AutoPageGoButtonMode="Text">
	<Columns>
		<asp:BoundColumn DataField="Id" HeaderText="编号" SortExpression="Id" />
		<asp:BoundColumn DataField="Name" HeaderText="姓名" SortExpression="Name" />
	</Columns>
</t:AutoSortablePageableGrid>
</form>
</body>
</html>
