<%@ Control Language="C#" Inherits="Welririx.HITS.ReleaseNoteLookup" %>
<wx:NavigationBar id="NavigationBar1" runat="server">
	<wx:Button id="button1" runat="server" Text="Search" CommandName="PerformSearch" />
	<wx:MenuCommand id="mnuAssign" runat="server" Text="Assign To..." CommandName="OnAssignTo" />
	<wx:MenuCommand id="mnuComplete" runat="server" Text="Complete..." CommandName="OnComplete" />
</wx:NavigationBar>
Release Note No: <wx:EditBox id="EBReleaseNoteKey" runat="server" Bind="ReleaseNote.ReleaseNoteKey" />
Type: <wx:EditBox id="EBReleaseNoteType" runat="server" Bind="ReleaseNote.ReleaseNoteType" />
By: <wx:EditBox id="EBReleaseNoteBy" runat="server" Bind="ReleaseNote.ReleaseNoteBy.EmployeeID" />
Software Change: <wx:EditBox id="EBSoftwareChangeNo" runat="server" Bind="ReleaseNote.SoftwareChange" />
Product Family: <wx:EditBox id="EBProdFamily" runat="server" Bind="ReleaseNote.ProductFamily" />
Note Text: <wx:EditBox id="EBNoteText" runat="server" Bind="ReleaseNote.NoteText" />
QA Reviewed By: <wx:EditBox id="EBQARevBy" runat="server" Bind="ReleaseNote.QAReviewedBy.EmployeeID" />
Component Type: <wx:EditBox id="EBCompType" runat="server" Bind="ReleaseNoteComponent.ComponentType" />
Component Name: <wx:EditBox id="EBCompName" runat="server" Bind="ReleaseNoteComponent.ComponentName" />
<wx:SearchRange id="SearchRange1" runat="server">
	Effective Date: <wx:EditBox id="Editbox1" runat="server" Bind="ReleaseNote.EffectiveDate" />
</wx:SearchRange>
<wx:CheckBox id="cbAssigned" runat="server" Text="Assign" />
<wx:CheckBox id="cbOpenUnassigned" runat="server" Text="Open Unassigned" />
<wx:Grid id="Grid1" runat="server">
	<wx:GridColumn id="gridColumn1" runat="server" Text="No." Bind="ReleaseNote.ReleaseNoteKey" />
	<wx:GridColumn runat="server" Text="Type" Bind="ReleaseNote.ReleaseNoteType" />
	<wx:GridColumn runat="server" Text="Effective Date" Bind="ReleaseNote.EffectiveDate" />
	<wx:GridColumn runat="server" Text="By" Bind="ReleaseNote.ReleaseNoteBy.EmployeeID" />
	<wx:GridColumn runat="server" Text="Software Change" Bind="ReleaseNote.SoftwareChange" />
	<wx:GridColumn id="gdCol6" runat="server" Text="Note Text" Bind="ReleaseNote.NoteText" />
	<wx:GridColumn runat="server" Text="Product Family" Bind="ReleaseNote.ProductFamily" />
	<wx:GridColumn runat="server" Text="Customer Distributable" Bind="ReleaseNote.CustDistributable" />
	<wx:GridColumn id="grdCol9" runat="server" Text="QA Reviewed By" Bind="ReleaseNote.QAReviewedBy.EmployeeID" />
	<wx:GridColumn id="grdCol10" runat="server" Text="QA Reviewed On" Bind="ReleaseNote.QAReviewedDateTime" />
</wx:Grid>
