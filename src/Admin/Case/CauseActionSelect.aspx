<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Case.CauseActionSelect" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>选择案由</h2>
    <ul class="menu">
        <% foreach (var c in causeactionlist) { %><li><a href="CauseActionSelect.aspx?id=<%= c.ID %>"><%= c.Num %> <%: c.Name %></a><%= c.ID == info.ID ? " ✓" : "" %></li><% } %>
    </ul>
    <h3><%: info.Name %><%= causeactions %></h3>
    <p>违反：<%: info.Violated %></p>
    <p>处罚规定：<%: info.Regular %></p>
    <p>法律依据：<%: info.LegalBasis %></p>
    <p>轻：<%: info.Light %>；一般：<%: info.Commonly %>；重：<%: info.Serious %></p>
</asp:Content>
