<%@ Page Language="C#" Inherits="Welririx.HITS.ReleaseNoteCompletedOn" %>
<html>
<body>
<form id="Form1" runat="server">
	<wx:NavigationBar id="NavigationBar1" runat="server">
		<wx:Button runat="server" Text="Complete" CommandName="OnCompletedSave" />
	</wx:NavigationBar>
	<wx:GroupBox id="GroupBox1" runat="server">
		Completed on: <wx:EditBox id="ebCompletedOn" runat="server" Bind="ReleaseNote.QAReviewedDateTime" />
	</wx:GroupBox>
</form>
</body>
</html>
