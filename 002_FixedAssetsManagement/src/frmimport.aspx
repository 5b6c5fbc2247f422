<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="frmimport.aspx.cs" Inherits="FixedAssetsManagement.frmimport" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Import Fixed Assets</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="scriptmanager" runat="server" />
        <h3>Import Fixed Assets (CSV)</h3>
        <asp:FileUpload ID="fileupload" runat="server" />
        <asp:Button ID="btnupload" runat="server" Text="Upload" OnClick="btnupload_Click" />
        <asp:Button ID="btnvalidate" runat="server" Text="Validate" Enabled="false" OnClick="btnvalidate_Click" />
        <asp:Button ID="btnsvdb" runat="server" Text="Save" Enabled="false" OnClick="btnsvdb_Click" />
        <asp:Button ID="btncncl" runat="server" Text="Cancel" OnClientClick="location.href='AssetManagement.aspx';return false;" />
        <p>Map each column of the sheet to a field:</p>
        <asp:GridView ID="GridCol" runat="server" AutoGenerateColumns="false">
            <Columns>
                <asp:BoundField DataField="ColumnName" HeaderText="Column" />
                <asp:TemplateField HeaderText="Field">
                    <ItemTemplate><ajaxToolkit:ComboBox ID="ddl" runat="server" /></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <p>Sheet:</p>
        <asp:GridView ID="gv_GridView" runat="server" AutoGenerateColumns="true" AllowPaging="true" OnPageIndexChanging="gv_GridView_PageIndexChanging" />
    </form>
</body>
</html>
