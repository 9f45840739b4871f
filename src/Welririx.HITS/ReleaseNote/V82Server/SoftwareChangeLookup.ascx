<%@ Control Language="C#" %>
<wx:Grid id="Grid1" runat="server">
	<wx:GridColumn id="gridColumn1" runat="server" Text="Software Change" Bind="SoftwareChange.SoftwareChangeNumber" />
	<wx:GridColumn runat="server" Text="Summary" Bind="SoftwareChange.Summary" />
</wx:Grid>
