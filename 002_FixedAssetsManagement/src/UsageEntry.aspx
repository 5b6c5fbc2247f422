<%@ Page Title="Usage Entry" Language="C#" MasterPageFile="~/TrasectionForm.Master" AutoEventWireup="true" CodeBehind="UsageEntry.aspx.cs" Inherits="FixedAssetsManagement.UsageEntry" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <h3><asp:Label ID="Label2" runat="server" Text="Usage Entry" /></h3>
            <table>
                <tr>
                    <td>Location</td>
                    <td><asp:RadioButton ID="rbAll" runat="server" GroupName="loc" Text="All" Checked="true" />
                        <asp:RadioButton ID="rbSelect" runat="server" GroupName="loc" Text="Selected" />
                        <asp:DropDownList ID="ddlocation" runat="server" DataValueField="acode" DataTextField="locname" /></td>
                </tr>
                <tr>
                    <td>Item</td>
                    <td><asp:RadioButton ID="rbAllItem" runat="server" GroupName="item" Text="All" Checked="true" />
                        <asp:RadioButton ID="rbSelectItem" runat="server" GroupName="item" Text="Selected" />
                        <asp:DropDownList ID="ddItems" runat="server" DataValueField="icode" DataTextField="name" /></td>
                </tr>
                <tr>
                    <td>Sort by</td>
                    <td><asp:RadioButton ID="sortByItem" runat="server" GroupName="sort" Text="Item" Checked="true" />
                        <asp:RadioButton ID="sortByLoc" runat="server" GroupName="sort" Text="Location" />
                        <asp:Button ID="cmdShow" runat="server" Text="Show" OnClick="cmdShow_Click" /></td>
                </tr>
            </table>
            <asp:GridView ID="maingrida" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
                OnPageIndexChanging="maingrida_PageIndexChanging" OnDataBound="gvLocation_DataBound">
                <Columns>
                    <asp:BoundField DataField="Code" HeaderText="Code" />
                    <asp:BoundField DataField="Description" HeaderText="Description" />
                    <asp:BoundField DataField="ICode" HeaderText="Item" />
                    <asp:BoundField DataField="ModelNo" HeaderText="Model No" />
                    <asp:BoundField DataField="Location" HeaderText="Location" />
                    <asp:TemplateField>
                        <ItemTemplate><a href="FA_workingDetails.aspx?Code=<%# HttpUtility.UrlEncode(Convert.ToString(Eval("Code"))) %>" onclick="return OpenUsage(this);">Usage</a></ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
    <script type="text/javascript">
        // "All" disables the list, "Selected" enables it; the radios are looked up here, not by the argument.
        function GetSelection(id) {
            document.getElementById('<%= ddlocation.ClientID %>').disabled = !document.getElementById('<%= rbSelect.ClientID %>').checked;
        }
        function GetItemSelection(id) {
            document.getElementById('<%= ddItems.ClientID %>').disabled = !document.getElementById('<%= rbSelectItem.ClientID %>').checked;
        }
        function OpenUsage(a) {
            window.open(a.href, 'usage', 'width=700,height=600,resizable=yes');
            return false;
        }
        // Mono marks a disabled list only with a class: set the lists from the radios on every load.
        GetSelection(); GetItemSelection();
    </script>
</asp:Content>
