<%@ Page Language="C#" ContentType="text/html; charset=utf-8" %>
<%@ Import Namespace="System.Data" %>
<%@ Register TagPrefix="t" Namespace="TaldeTro.Web.UI.WebControl" Assembly="WebControls" %>
<script runat="server">
	void Page_Load(object sender, EventArgs e)
	{
		if (!IsPostBack)
		{
			DataTable table = new DataTable();
			table.Columns.Add("Id", typeof(int));
			table.Columns.Add("Name", typeof(string));
			for (int i = 1; i <= 23; i++)
				table.Rows.Add(i, "User " + (char)('A' + i * 7 % 23));
			Grid.DataSource = table;
			Grid.DataBind();
		}
	}
</script>
<html>
<body>
<form runat="server">
<t:AutoSortablePageableGrid id="Grid" runat="server" AutoGenerateColumns="false" PageSize="5" AutoPageWay="General" AutoSortWay="General" AutoPageLocation="Bottom">
	<Columns>
		<asp:BoundColumn DataField="Id" HeaderText="编号" SortExpression="Id" />
		<asp:BoundColumn DataField="Name" HeaderText="姓名" SortExpression="Name" />
	</Columns>
</t:AutoSortablePageableGrid>
</form>
</body>
</html>
