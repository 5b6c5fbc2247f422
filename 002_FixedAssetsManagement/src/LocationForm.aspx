<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="LocationForm.aspx.cs" Inherits="FixedAssetsManagement.LocationForm" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Location</title>
</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
Location name <asp:TextBox ID="txtName" runat="server" Width="250" />
<asp:RequiredFieldValidator ID="rfvName" runat="server" ControlToValidate="txtName" ErrorMessage="Enter the location name" Display="Dynamic" />
<br />
<asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
<asp:Button ID="btnCancel" runat="server" Text="Cancel" CausesValidation="false" OnClick="btnCancel_Click" />
</form>
</body>
</html>
