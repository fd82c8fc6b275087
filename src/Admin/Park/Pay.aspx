<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Park.Pay" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>缴费：<%: info.CarNum %> <%: info.Address %></h2>
    <form data-act="Pay_Park" data-back="ParkList.aspx">
        <input type="hidden" name="ID" value="<%= info.ID %>" />
        <label>缴费人 <input name="RealName" value="<%: info.RealName %>" /></label>
        <label>电话 <input name="Mobile" value="<%: info.Mobile %>" /></label>
        <label>金额 <input name="PayMoney" value="<%= info.PayMoney %>" /></label>
        <button type="submit">缴费</button>
    </form>
</asp:Content>
