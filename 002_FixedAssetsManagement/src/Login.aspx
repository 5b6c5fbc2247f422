<%@ Page Language="C#" MasterPageFile="~/LoginNew.Master" Title="Login" %>
<%@ Register Src="~/ucLogin.ascx" TagName="ucLogin" TagPrefix="uc" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="SMLogin" runat="server" />
    <uc:ucLogin ID="ucLogin1" runat="server" />
</asp:Content>
