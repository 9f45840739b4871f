<%@ Page Language="C#" Inherits="Welririx.HITS.PostSubmitRN" %>
<html>
<body>
<form id="Form1" runat="server">
	<wx:NavigationBar id="NavigationBar1" runat="server">
		<wx:Button runat="server" Text="New Release Note" CommandName="RestartProcess" />
		<wx:Button runat="server" Text="New With Info" CommandName="RestartProcess_CopyingPriorRN" />
		<wx:Button runat="server" Text="Info Viewer" CommandName="OpenInfoviewer" />
	</wx:NavigationBar>
	<wx:GroupBox id="GroupBox1" runat="server">
		<wx:Label id="Label1" runat="server" Text="Release Note" />
		<wx:Label id="lbReleaseNoteNo" runat="server" />
		<wx:Label id="lbMessage" runat="server" />
		<wx:SubProcessBox id="SubProcessBox1" runat="server" />
	</wx:GroupBox>
</form>
</body>
</html>
