<%@ Page Title="AMC Due Report" Language="C#" MasterPageFile="~/TrasectionForm.Master" AutoEventWireup="true" CodeBehind="AMC_Due_Report1.aspx.cs" Inherits="FixedAssetsManagement.AMC_Due_Report1" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<h3>AMC Due Report</h3>
<asp:Label ID="lblexport" runat="server" Text="Export:" />
<asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="~/images/excel.png" AlternateText="Excel" ToolTip="Export to Excel" OnClientClick="KeepAction();" PostBackUrl="~/AMC_Due_Report1.aspx?Export=Yes&Type=Excel" />
<asp:ImageButton ID="ImageButton2" runat="server" ImageUrl="~/images/word.png" AlternateText="Word" ToolTip="Export to Word" OnClientClick="KeepAction();" PostBackUrl="~/AMC_Due_Report1.aspx?Export=Yes&Type=Word" />
<table>
<tr><td>Period</td>
<td><asp:DropDownList ID="days" runat="server" AutoPostBack="true">
<asp:ListItem>Today</asp:ListItem><asp:ListItem>Yesterday</asp:ListItem><asp:ListItem>Last 7 Days</asp:ListItem><asp:ListItem>Last Month</asp:ListItem><asp:ListItem>Custom</asp:ListItem>
</asp:DropDownList></td>
<td>From <asp:TextBox ID="txtFromDate" runat="server" Enabled="false" Width="90" />
<ajaxToolkit:CalendarExtender ID="txtFromDate_CalendarExtender" runat="server" TargetControlID="txtFromDate" />
To <asp:TextBox ID="txtToDate" runat="server" Enabled="false" Width="90" />
<ajaxToolkit:CalendarExtender ID="txtToDate_CalendarExtender" runat="server" TargetControlID="txtToDate" /></td>
<td><asp:Button ID="btnShow" runat="server" Text="Show" OnClick="btnShow_Click" /></td></tr>
</table>
<asp:GridView ID="maingrida" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20"
    OnPageIndexChanging="maingrida_PageIndexChanging" OnSelectedIndexChanged="maingrida_SelectedIndexChanged">
<Columns>
<asp:BoundField DataField="description" HeaderText="Item" />
<asp:BoundField DataField="currloc" HeaderText="Location" />
<asp:BoundField DataField="modelno" HeaderText="Model No" />
<asp:BoundField DataField="vendor" HeaderText="Vendor" />
<asp:BoundField DataField="ExpiryDate" HeaderText="AMC Expiry Date" />
</Columns>
<EmptyDataTemplate>No records.</EmptyDataTemplate>
</asp:GridView>
</asp:Content>
