<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FA_workingDetails.aspx.cs" Inherits="FixedAssetsManagement.FA_workingDetails" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Usage Record</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <script type="text/javascript">
            // The patient is looked up on the postback from the number copied here.
            function CopyRegNo() {
                document.getElementById('<%= HiddenField1.ClientID %>').value = document.getElementById('<%= txtregno.ClientID %>').value;
            }
        </script>
        <asp:UpdatePanel ID="UpdatePanel1" runat="server">
            <ContentTemplate>
                <table>
                    <tr>
                        <td><asp:Label ID="lblItem" runat="server" Text="Item" /></td>
                        <td colspan="3"><asp:TextBox ID="txtItem" runat="server" ReadOnly="true" Width="300" /></td>
                    </tr>
                    <tr>
                        <td><asp:Label ID="lblLocation" runat="server" Text="Location" /></td>
                        <td colspan="3"><asp:TextBox ID="txtLocation" runat="server" ReadOnly="true" Width="300" /></td>
                    </tr>
                    <tr>
                        <td><asp:Label ID="lblregno" runat="server" Text="Patient Reg. No" /></td>
                        <td colspan="3"><asp:TextBox ID="txtregno" runat="server" />
                            <asp:ImageButton ID="btnshow" runat="server" ImageUrl="~/images/find.png" AlternateText="Show" ToolTip="Look up the patient"
                                OnClientClick="CopyRegNo();" /></td>
                    </tr>
                    <tr>
                        <td><asp:Label ID="lblpatname" runat="server" Text="Name" /></td>
                        <td colspan="3"><asp:TextBox ID="txtpatName" runat="server" ReadOnly="true" Width="300" /></td>
                    </tr>
                    <tr>
                        <td><asp:Label ID="lblage" runat="server" Text="Age" /></td>
                        <td><asp:TextBox ID="txtage" runat="server" ReadOnly="true" Width="50" /></td>
                        <td><asp:Label ID="lblsex" runat="server" Text="Sex" /></td>
                        <td><asp:TextBox ID="txtsex" runat="server" ReadOnly="true" Width="50" /></td>
                    </tr>
                    <tr>
                        <td><asp:Label ID="lblroomno" runat="server" Text="Room No" /></td>
                        <td colspan="3"><asp:TextBox ID="txtroomNo" runat="server" ReadOnly="true" /></td>
                    </tr>
                    <tr>
                        <td></td>
                        <td><asp:Label ID="Label3" runat="server" Text="Date" /></td>
                        <td colspan="2"><asp:Label ID="Label4" runat="server" Text="Time (HH : MM)" /></td>
                    </tr>
                    <tr>
                        <td><asp:Label ID="Label1" runat="server" Text="From" /></td>
                        <td><asp:TextBox ID="txtFrom" runat="server" Width="100" />
                            <ajaxToolkit:CalendarExtender ID="txtFrom_CalendarExtender" runat="server" TargetControlID="txtFrom" /></td>
                        <td colspan="2"><asp:TextBox ID="txtFromHH" runat="server" Width="30" />
                            <asp:Label ID="Label5" runat="server" Text=":" />
                            <asp:TextBox ID="txtFromMM" runat="server" Width="30" /></td>
                    </tr>
                    <tr>
                        <td><asp:Label ID="Label2" runat="server" Text="To" /></td>
                        <td><asp:TextBox ID="txtto" runat="server" Width="100" />
                            <ajaxToolkit:CalendarExtender ID="txtto_CalendarExtender" runat="server" TargetControlID="txtto" /></td>
                        <td colspan="2"><asp:TextBox ID="txtToHH" runat="server" Width="30" />
                            <asp:Label ID="Label6" runat="server" Text=":" />
                            <asp:TextBox ID="txtToMM" runat="server" Width="30" /></td>
                    </tr>
                    <tr>
                        <td><asp:Label ID="lbluser" runat="server" Text="User" /></td>
                        <td colspan="3"><asp:TextBox ID="txtuser" runat="server" Width="300" /></td>
                    </tr>
                    <tr>
                        <td><asp:Label ID="lblremarks" runat="server" Text="Remarks" /></td>
                        <td colspan="3"><asp:TextBox ID="txtremarks" runat="server" Width="300" /></td>
                    </tr>
                    <tr>
                        <td></td>
                        <td colspan="3"><asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
                            <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" /></td>
                    </tr>
                </table>
                <asp:HiddenField ID="HiddenField1" runat="server" />
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
