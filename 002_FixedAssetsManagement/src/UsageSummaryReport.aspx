<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UsageSummaryReport.aspx.cs" Inherits="FixedAssetsManagement.UsageSummaryReport" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Asset Summary</title>
</head>
<body>
<form id="form1" runat="server">
<h3>Asset Summary</h3>
<asp:GridView ID="gvSummary" runat="server" AutoGenerateColumns="false" EmptyDataText="No assets.">
<Columns>
<asp:BoundField DataField="icode" HeaderText="Item Code" />
<asp:HyperLinkField DataTextField="name" DataNavigateUrlFields="icode" DataNavigateUrlFormatString="~/FixedAssetReport.aspx?code={0}" HeaderText="Item" />
<asp:BoundField DataField="Quantity" HeaderText="Quantity" />
</Columns>
</asp:GridView>
<p><a href="AssetManagement.aspx">Back to assets</a></p>
</form>
</body>
</html>
