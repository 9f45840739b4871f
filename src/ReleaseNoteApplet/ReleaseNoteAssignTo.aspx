<%@ Page Language="C#" Inherits="Welririx.HITS.ReleaseNoteAssignTo" %>
<html>
<body>
<form id="Form1" runat="server">
	<wx:NavigationBar id="NavigationBar1" runat="server">
		<wx:Button id="button1" runat="server" Text="Assign" CommandName="OnAssignToSave" />
	</wx:NavigationBar>
	<wx:GroupBox id="GroupBox1" runat="server">
		Assign to employee: <wx:EditBox id="ebAssignTo" runat="server" Bind="ReleaseNote.QAReviewedBy.EmployeeID" />
	</wx:GroupBox>
</form>
</body>
</html>
