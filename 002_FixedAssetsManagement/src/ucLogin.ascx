<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ucLogin.ascx.cs" Inherits="FixedAssetsManagement.ucLogin" %>
<table>
    <tr>
        <td>User name</td>
        <td><ais:AisWebTextBox ID="txtUserName" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtUserName" ErrorMessage="Enter the user name" Display="Dynamic" /></td>
    </tr>
    <tr>
        <td>Password</td>
        <td><ais:AisWebTextBox ID="txtPWD" runat="server" TextMode="Password" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtPWD" ErrorMessage="Enter the password" Display="Dynamic" /></td>
    </tr>
    <tr>
        <td></td>
        <td><asp:Button ID="btnLogin" runat="server" Text="Login" OnClick="btnLogin_Click" /></td>
    </tr>
</table>
