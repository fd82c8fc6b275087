<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Config.MemberProtocol" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>会员协议</h2>
    <p><%: config.WebName %></p>
    <p><%: config.ComName %></p>
</asp:Content>
