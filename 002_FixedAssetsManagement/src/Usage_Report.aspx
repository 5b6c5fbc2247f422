<%@ Page Title="Usage Report" Language="C#" MasterPageFile="~/TrasectionForm.Master" AutoEventWireup="true" CodeBehind="Usage_Report.aspx.cs" Inherits="FixedAssetsManagement.Usage_Report" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
<script type="text/javascript">
    function Enable(radioId, listId) {
        document.getElementById(listId).disabled = document.getElementById(radioId).checked;
    }
    function GetLocationSelection(id) { Enable('<%= rdbAllLocation.ClientID %>', '<%= ddLocation.ClientID %>'); }
    function GetItemSelection(id) { Enable('<%= rdbAllItem.ClientID %>', '<%= ddItems.ClientID %>'); }
    function pageLoad() { GetLocationSelection(); GetItemSelection(); }
</script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:UpdatePanel ID="UpdatePanel1" runat="server">
<ContentTemplate>
<h3>Usage Report</h3>
<asp:Label ID="lblexport" runat="server" Text="Export:" />
<asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="~/images/excel.png" AlternateText="Excel" ToolTip="Export to Excel" OnClientClick="KeepAction();" PostBackUrl="~/Usage_Report.aspx?Export=Yes&Type=Excel" />
<asp:ImageButton ID="ImageButton2" runat="server" ImageUrl="~/images/word.png" AlternateText="Word" ToolTip="Export to Word" OnClientClick="KeepAction();" PostBackUrl="~/Usage_Report.aspx?Export=Yes&Type=Word" />
<table>
<tr><td>Period</td>
<td><asp:DropDownList ID="days" runat="server" AutoPostBack="true">
<asp:ListItem>Today</asp:ListItem><asp:ListItem>Yesterday</asp:ListItem><asp:ListItem>Last 7 Days</asp:ListItem><asp:ListItem>Last Month</asp:ListItem><asp:ListItem>Custom</asp:ListItem>
</asp:DropDownList></td>
<td>From <asp:TextBox ID="txtFromDate" runat="server" Enabled="false" Width="90" />
<ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtFromDate" />
To <asp:TextBox ID="txtToDate" runat="server" Enabled="false" Width="90" />
<ajaxToolkit:CalendarExtender ID="CalendarExtender2" runat="server" TargetControlID="txtToDate" /></td>
<td><asp:Button ID="btnShow" runat="server" Text="Show" OnClick="btnShow_Click" /></td></tr>
<tr><td><asp:Label ID="Label1" runat="server" Text="Location" /></td>
<td><asp:RadioButton ID="rdbAllLocation" runat="server" GroupName="loc" Text="All" Checked="true" />
<asp:RadioButton ID="rdbSelectedLocation" runat="server" GroupName="loc" Text="Selected" /></td>
<td><asp:DropDownList ID="ddLocation" runat="server" DataValueField="acode" DataTextField="locname" /></td></tr>
<tr><td><asp:Label ID="Label2" runat="server" Text="Item" /></td>
<td><asp:RadioButton ID="rdbAllItem" runat="server" GroupName="item" Text="All" Checked="true" />
<asp:RadioButton ID="rdbSelectedItem" runat="server" GroupName="item" Text="Selected" /></td>
<td><asp:DropDownList ID="ddItems" runat="server" DataValueField="icode" DataTextField="name" /></td></tr>
</table>
<asp:GridView ID="maingrida" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20"
    OnPageIndexChanging="maingrida_PageIndexChanging" OnSelectedIndexChanging="maingrida_SelectedIndexChanging"
    OnSelectedIndexChanged="maingrida_SelectedIndexChanged" OnDataBound="gvUsageReport_DataBound">
<Columns>
<asp:BoundField DataField="description" HeaderText="Item" />
<asp:BoundField DataField="locname" HeaderText="Location" />
<asp:BoundField DataField="name" HeaderText="Patient Name" />
<asp:BoundField DataField="fromdate" HeaderText="From Date" />
<asp:BoundField DataField="todate" HeaderText="To Date" />
</Columns>
<EmptyDataTemplate>No records.</EmptyDataTemplate>
</asp:GridView>
</ContentTemplate>
</asp:UpdatePanel>
</asp:Content>
