<%@ Page Language="C#" Inherits="Welririx.HITS.ReleaseNoteView" %>
<html>
<body>
<form id="Form1" runat="server">
	<wx:NavigationBar id="NBReleaseNoteView" runat="server">
		<wx:Button id="button1" runat="server" Text="Save" CommandName="SaveReleaseNote" />
		<wx:MenuCommand id="newWithInfo" runat="server" Text="New With Info" CommandName="RestartProcess_CopyingPriorRN" />
	</wx:NavigationBar>
	Release Note No: <wx:EditBox id="EditBox1" runat="server" Bind="ReleaseNote.ReleaseNoteKey" />
	Type: <wx:EditBox id="EBReleaseNoteType" runat="server" Bind="ReleaseNote.ReleaseNoteType" />
	Effective Date: <wx:EditBox id="EBEffectiveDate" runat="server" Bind="ReleaseNote.EffectiveDate" />
	By: <wx:EditBox id="EBReleaseNoteBy" runat="server" Bind="ReleaseNote.ReleaseNoteBy.EmployeeID" />
	Software Change: <wx:EditBox id="EBSoftwareChange" runat="server" Bind="ReleaseNote.SoftwareChange" />
	Product Family: <wx:EditBox id="EditBox8" runat="server" Bind="ReleaseNote.ProductFamily" />
	<wx:CheckBox id="cbCustDistributable" runat="server" Text="Customer Distributable" Bind="ReleaseNote.CustDistributable" />
	Note Text: <wx:HTMLComments id="HTMLCNoteText" runat="server" Bind="ReleaseNote.NoteText" />
	<wx:GroupBox id="Groupbox2" runat="server">
		QA Reviewed By: <wx:EditBox id="EditBox3" runat="server" Bind="ReleaseNote.QAReviewedBy.EmployeeID" />
		QA Reviewed On: <wx:EditBox id="EditBox4" runat="server" Bind="ReleaseNote.QAReviewedDateTime" />
		QA Comments: <wx:HTMLComments id="HTMLQAComments" runat="server" Bind="ReleaseNote.QAComments" />
	</wx:GroupBox>
	<wx:GroupBox id="GroupBox1" runat="server">
		<wx:Grid id="Grid1" runat="server" Bind="ReleaseNote.ReleaseNoteComponents">
			<wx:GridColumn id="gridColumn1" runat="server" Text="Component Type" Bind="ReleaseNoteComponent.ComponentType" />
			<wx:GridColumn id="gridColumn2" runat="server" Text="Component Name" Bind="ReleaseNoteComponent.ComponentName" />
		</wx:Grid>
	</wx:GroupBox>
	<wx:GroupBox id="Groupbox3" runat="server">
		<wx:Button id="button7" runat="server" Text="Add Service Requests..." CommandName="ServiceRequestPopUp" />
		<wx:Button id="button8" runat="server" Text="Remove Service Request" CommandName="DeleteServiceRequest" />
		<wx:Grid id="GRID2" runat="server" Bind="ServReqRelNote">
			<wx:GridColumn id="grdCol5" runat="server" Text="Service Request" Bind="ServReqRelNote.ServiceRequestNumber.ServiceRequestNumber" />
			<wx:GridColumn id="gridColumn5" runat="server" Text="Summary" Bind="ServReqRelNote.ServiceRequestNumber.Summary" />
		</wx:Grid>
	</wx:GroupBox>
</form>
</body>
</html>
