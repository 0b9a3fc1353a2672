<%@ Page Language="C#" ContentType="text/html; charset=utf-8" %>
<%@ Import Namespace="System.Data" %>
<%@ Register TagPrefix="f" Namespace="FixColumnsDataGridRelease" Assembly="WebControls" %>
<script runat="server">
	void Page_Load(object sender, EventArgs e)
	{
		DataTable table = new DataTable();
		table.Columns.Add("Name", typeof(string));
		for (int month = 1; month <= 12; month++)
			table.Columns.Add(month + "月", typeof(int));
		int rows = Request.QueryString["rows"] == null ? 30 : int.Parse(Request.QueryString["rows"]);
		if (Request.QueryString["fix"] != null)
			Grid.FixColumnsCount = int.Parse(Request.QueryString["fix"]);
		for (int i = 1; i <= rows; i++)
		{
			DataRow row = table.NewRow();
			row[0] = "Shop " + i;
			for (int month = 1; month <= 12; month++)
				row[month] = i * 100 + month;
			table.Rows.Add(row);
		}
		Grid.DataSource = table;
		Grid.DataBind();
	}

	void Grid_PreRender(object sender, EventArgs e)
	{
		Grid.ToolTip = Grid.Items.Count + " shops";
	}
</script>
<html>
<body>
<form runat="server">
<f:FixColumnsDataGrid id="Grid" runat="server" FixColumnsCount="1" Width="400" Height="200" BackColor="White" OnPreRender="Grid_PreRender" />
</form>
</body>
</html>
