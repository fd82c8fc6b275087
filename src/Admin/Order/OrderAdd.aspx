<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Order.OrderAdd" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>订单</h2>
    <table>
        <tr><th>ID</th><td><%= info.ID %></td></tr>
    </table>
    <p><a href="OrderList.aspx">返回</a></p>
</asp:Content>
