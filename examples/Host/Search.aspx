<%@ Page Language="C#" Inherits="Welririx.UI.Web.Controls.Page" %>
<script runat="server">
	// A plain form page that shows a search applet's control.
	protected override void OnInit(EventArgs e)
	{
		base.OnInit(e);
		Form1.Controls.Add(LoadControl(Request.QueryString["control"]));
	}
</script>
<html>
<body>
<form id="Form1" runat="server"></form>
</body>
</html>
