<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Config.Concept" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>理念</h2>
    <p><%: config.WebName %></p>
    <p><%: config.ComName %></p>
</asp:Content>
