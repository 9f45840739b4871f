<%@ Page Language="C#" Inherits="Welririx.HITS.CreateReleaseNote" %>
<html>
<body>
<form id="Form1" runat="server">
	<wx:NavigationBar id="NBCreateReleaseNote" runat="server">
		<wx:Button id="button1" runat="server" Text="Save" CommandName="SaveReleaseNote" />
		<wx:Button id="button2" runat="server" Text="Restart" CommandName="RestartProcess" />
		<wx:Button id="button3" runat="server" Text="New With Info" CommandName="RestartProcess_CopyingPriorRN" />
		<wx:Button id="button4" runat="server" Text="Info Viewer" CommandName="OpenInfoviewer" />
		<wx:Button id="button5" runat="server" Text="Software Changes..." CommandName="SoftwareChangePopup" />
	</wx:NavigationBar>
	Type: <wx:EditBox id="EBReleaseNoteType" runat="server" Bind="ReleaseNote.ReleaseNoteType" />
	Effective Date: <wx:EditBox id="EBEffectiveDate" runat="server" Bind="ReleaseNote.EffectiveDate" />
	By: <wx:EditBox id="EBReleaseNoteBy" runat="server" Bind="ReleaseNote.ReleaseNoteBy.EmployeeID" />
	Software Change: <wx:EditBox id="EBSoftwareChange" runat="server" Bind="ReleaseNote.SoftwareChange" />
	Product Family: <wx:EditBox id="EditBox8" runat="server" Bind="ReleaseNote.ProductFamily" />
	<wx:CheckBox id="cbCustDistributable" runat="server" Text="Customer Distributable" Bind="ReleaseNote.CustDistributable" />
	Note Text: <wx:HTMLComments id="HTMLCNoteText" runat="server" Bind="ReleaseNote.NoteText" />
	<wx:GroupBox id="GroupBox1" runat="server">
		<wx:Grid id="Grid1" runat="server" Bind="ReleaseNote.ReleaseNoteComponents">
			<wx:GridColumn id="gridColumn1" runat="server" Text="Component Type" Bind="ReleaseNoteComponent.ComponentType" />
			<wx:GridColumn id="gridColumn2" runat="server" Text="Component Name" Bind="ReleaseNoteComponent.ComponentName" />
		</wx:Grid>
	</wx:GroupBox>
</form>
</body>
</html>
