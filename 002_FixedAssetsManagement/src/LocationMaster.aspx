<%@ Page Title="Locations" Language="C#" MasterPageFile="~/TrasectionForm.Master" AutoEventWireup="true" CodeBehind="LocationMaster.aspx.cs" Inherits="FixedAssetsManagement.LocationMaster" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <script type="text/javascript">
        function LocationTrans(code) {
            window.open('LocationForm.aspx?Code=' + encodeURIComponent(code), 'LocationForm', 'width=500,height=300,resizable=yes');
        }
    </script>
    <h3>Locations</h3>
    <ais:AisButton ID="cmdNew" runat="server" Text="New" OnClick="cmdNew_Click" />
    <ais:AisButton ID="cmdRefresh" runat="server" Text="Refresh" OnClick="cmdRefresh_Click" />
    <asp:Button ID="cmddelete" runat="server" Text="Delete checked" OnClick="cmddelete_Click2"
        OnClientClick="return confirm('Delete the checked locations?');" />
    <asp:GridView ID="maingrida" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
        OnPageIndexChanging="maingrida_PageIndexChanging">
        <Columns>
            <asp:BoundField DataField="acode" HeaderText="Code" />
            <asp:BoundField DataField="locname" HeaderText="Location" />
            <asp:TemplateField HeaderText="Delete">
                <ItemTemplate><asp:CheckBox ID="check" runat="server" /></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
