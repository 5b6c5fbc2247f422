<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AssetForm.aspx.cs" Inherits="FixedAssetsManagement.AssetForm" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Asset</title>
</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<table>
<tr><td>Code</td><td><asp:TextBox ID="txtCode" runat="server" ReadOnly="true" /></td></tr>
<tr><td>Description</td><td><asp:TextBox ID="txtDescription" runat="server" Width="300" />
<asp:RequiredFieldValidator ID="rfvDescription" runat="server" ControlToValidate="txtDescription" ErrorMessage="Enter the description" Display="Dynamic" /></td></tr>
<tr><td>Item</td><td><asp:DropDownList ID="ddItem" runat="server" DataValueField="code" DataTextField="name" /></td></tr>
<tr><td>Model No</td><td><asp:TextBox ID="txtModelNo" runat="server" /></td></tr>
<tr><td>Serial No</td><td><asp:TextBox ID="txtSerial" runat="server" /></td></tr>
<tr><td>Make</td><td><asp:TextBox ID="txtMake" runat="server" /></td></tr>
<tr><td>Batch No</td><td><asp:TextBox ID="txtBatchNo" runat="server" /></td></tr>
<tr><td>Our Sno</td><td><asp:TextBox ID="txtOurTag" runat="server" /></td></tr>
<tr><td>Cost</td><td><asp:TextBox ID="txtCost" runat="server" />
<asp:CompareValidator ID="cvCost" runat="server" ControlToValidate="txtCost" Type="Double" Operator="DataTypeCheck" ErrorMessage="Not a number" Display="Dynamic" /></td></tr>
<tr><td>Life (years)</td><td><asp:TextBox ID="txtLife" runat="server" />
<asp:CompareValidator ID="cvLife" runat="server" ControlToValidate="txtLife" Type="Double" Operator="DataTypeCheck" ErrorMessage="Not a number" Display="Dynamic" /></td></tr>
<tr><td>Cost after life</td><td><asp:TextBox ID="txtCostAfterLife" runat="server" />
<asp:CompareValidator ID="cvCostAfterLife" runat="server" ControlToValidate="txtCostAfterLife" Type="Double" Operator="DataTypeCheck" ErrorMessage="Not a number" Display="Dynamic" /></td></tr>
<tr><td>Costing date</td><td><asp:TextBox ID="txtCostingDate" runat="server" />
<ajaxToolkit:CalendarExtender ID="txtCostingDate_CalendarExtender" runat="server" TargetControlID="txtCostingDate" />
<asp:CompareValidator ID="cvCostingDate" runat="server" ControlToValidate="txtCostingDate" Type="Date" Operator="DataTypeCheck" ErrorMessage="Not a date" Display="Dynamic" /></td></tr>
<tr><td>Location</td><td><asp:DropDownList ID="ddLocation" runat="server" DataValueField="acode" DataTextField="locname" /></td></tr>
<tr><td>Change reason</td><td><asp:TextBox ID="txtReason" runat="server" Width="300" /></td></tr>
</table>
<asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
<asp:Button ID="btnCancel" runat="server" Text="Cancel" CausesValidation="false" OnClick="btnCancel_Click" />
<h4>Location history</h4>
<asp:GridView ID="gvLocations" runat="server" AutoGenerateColumns="false" EmptyDataText="No location recorded.">
<Columns>
<asp:BoundField DataField="location" HeaderText="Location" />
<asp:BoundField DataField="frmdate" HeaderText="From" />
<asp:BoundField DataField="changedate" HeaderText="Changed" />
</Columns>
</asp:GridView>
</form>
</body>
</html>
