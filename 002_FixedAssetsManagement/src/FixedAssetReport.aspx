<%@ Page Title="Fixed Asset Report" Language="C#" MasterPageFile="~/TrasectionForm.Master" AutoEventWireup="true" CodeBehind="FixedAssetReport.aspx.cs" Inherits="FixedAssetsManagement.FixedAssetReport" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
<script type="text/javascript">
    function Enable(radioId, listId) {
        document.getElementById(listId).disabled = document.getElementById(radioId).checked;
    }
    function GetSelection(id) { Enable('<%= rbAll.ClientID %>', '<%= ddlocation.ClientID %>'); }
    function GetItemSelection(id) { Enable('<%= rbAllItem.ClientID %>', '<%= ddItems.ClientID %>'); }
    function GetLocation() { }
    function pageLoad() { GetSelection(); GetItemSelection(); }
</script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:UpdatePanel ID="UpdatePanel1" runat="server">
<ContentTemplate>
<h3>Fixed Asset Report</h3>
<asp:Label ID="Label2" runat="server" Text="Export:" />
<asp:ImageButton ID="ImageButton3" runat="server" ImageUrl="~/images/excel.png" AlternateText="Excel" ToolTip="Export to Excel" OnClientClick="KeepAction();" PostBackUrl="~/FixedAssetReport.aspx?Export=Yes&Type=Excel" />
<asp:ImageButton ID="ImageButton4" runat="server" ImageUrl="~/images/word.png" AlternateText="Word" ToolTip="Export to Word" OnClientClick="KeepAction();" PostBackUrl="~/FixedAssetReport.aspx?Export=Yes&Type=Word" />
<table>
<tr><td>Location</td>
<td><asp:RadioButton ID="rbAll" runat="server" GroupName="loc" Text="All" Checked="true" />
<asp:RadioButton ID="rbSelect" runat="server" GroupName="loc" Text="Selected" /></td>
<td><asp:DropDownList ID="ddlocation" runat="server" DataValueField="acode" DataTextField="locname" /></td>
<td><asp:Button ID="cmdShow" runat="server" Text="Show" OnClick="cmdShow_Click" /></td></tr>
<tr><td>Item</td>
<td><asp:RadioButton ID="rbAllItem" runat="server" GroupName="item" Text="All" Checked="true" />
<asp:RadioButton ID="rbSelectItem" runat="server" GroupName="item" Text="Selected" /></td>
<td><asp:DropDownList ID="ddItems" runat="server" DataValueField="icode" DataTextField="name" /></td></tr>
<tr><td>Sort by</td>
<td colspan="2"><asp:RadioButton ID="sortByItem" runat="server" GroupName="sort" Text="Item" Checked="true" />
<asp:RadioButton ID="sortByLoc" runat="server" GroupName="sort" Text="Location" /></td></tr>
</table>
<asp:GridView ID="maingrida" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20"
    OnPageIndexChanging="maingrida_PageIndexChanging" OnPageIndexChanged="gvLocation_PageIndexChanged"
    OnSelectedIndexChanged="maingrida_SelectedIndexChanged" OnDataBound="gvLocation_DataBound">
<Columns>
<asp:BoundField DataField="Code" HeaderText="Code" />
<asp:BoundField DataField="Description" HeaderText="Description" />
<asp:BoundField DataField="Make" HeaderText="Make" />
<asp:BoundField DataField="SERIAL" HeaderText="Serial No" />
<asp:BoundField DataField="OurSNO" HeaderText="Our Sno" />
<asp:BoundField DataField="BatchNo" HeaderText="Batch No" />
<asp:BoundField DataField="Location" HeaderText="Location" />
<asp:BoundField DataField="lastvendor" HeaderText="Vendor" />
</Columns>
<EmptyDataTemplate>No records.</EmptyDataTemplate>
</asp:GridView>
</ContentTemplate>
</asp:UpdatePanel>
</asp:Content>
