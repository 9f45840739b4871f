<%@ Control Language="C#" Inherits="Welririx.HITS.ReleaseNotePT" %>
Fixed By: <wx:EditBox id="EBServiceRequestFixedBy" runat="server" Bind="HITSServiceRequest.FixedBy.EmployeeID" />
<wx:Grid id="Grid1" runat="server">
	<wx:GridColumn id="gridColumn1" runat="server" Text="Service Request" Bind="HITSServiceRequest.ServiceRequestNumber" />
	<wx:GridColumn runat="server" Text="Summary" Bind="HITSServiceRequest.Summary" />
</wx:Grid>
