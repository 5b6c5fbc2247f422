<%@ Page Title="Assets" Language="C#" MasterPageFile="~/TrasectionForm.Master" AutoEventWireup="true" CodeBehind="AssetManagement.aspx.cs" Inherits="FixedAssetsManagement.AssetManagement" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <script type="text/javascript">
        function ShowForm(code) {
            window.open('AssetForm.aspx?Code=' + encodeURIComponent(code), 'AssetForm', 'width=800,height=600,resizable=yes,scrollbars=yes');
        }
    </script>
    <h3>Fixed Assets</h3>
    <asp:LinkButton ID="cmdNew" runat="server" Text="New" OnClick="cmdNew_Click" /> |
    <asp:LinkButton ID="cmdOpen" runat="server" Text="Open" OnClick="cmdOpen_Click" /> |
    <asp:LinkButton ID="cmdRefresh" runat="server" Text="Refresh" OnClick="cmdRefresh_Click" /> |
    <asp:LinkButton ID="cmdimport" runat="server" Text="Import" OnClick="cmdimport_Click" />
    &nbsp;&nbsp;<asp:Label ID="lblexport" runat="server" Text="Export:" />
    <asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="~/images/excel.png" AlternateText="Excel" ToolTip="Export to Excel"
        OnClientClick="KeepAction();" PostBackUrl="~/AssetManagement.aspx?Export=Yes&Type=Excel" />
    <asp:ImageButton ID="ImageButton2" runat="server" ImageUrl="~/images/word.png" AlternateText="Word" ToolTip="Export to Word"
        OnClientClick="KeepAction();" PostBackUrl="~/AssetManagement.aspx?Export=Yes&Type=Word" />
    <asp:GridView ID="maingrida" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
        OnPageIndexChanging="maingrida_PageIndexChanging" OnDataBound="mainGrid_DataBound"
        OnSelectedIndexChanged="maingrida_SelectedIndexChanged" SelectedRowStyle-BackColor="#FFEE99">
        <Columns>
            <asp:BoundField DataField="Code" HeaderText="Code" />
            <asp:BoundField DataField="Description" HeaderText="Description" />
            <asp:BoundField DataField="ICode" HeaderText="Item" />
            <asp:BoundField DataField="ModelNo" HeaderText="Model No" />
            <asp:BoundField DataField="SERIAL" HeaderText="Serial" />
            <asp:BoundField DataField="Make" HeaderText="Make" />
            <asp:BoundField DataField="Location" HeaderText="Location" />
            <asp:CommandField ShowSelectButton="true" />
        </Columns>
    </asp:GridView>
</asp:Content>
