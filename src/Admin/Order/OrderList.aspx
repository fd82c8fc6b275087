<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Order.OrderList" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>订单管理</h2>
    <table id="t">
        <thead><tr><th>ID</th><th>操作</th></tr></thead>
        <tbody></tbody>
    </table>
</asp:Content>
