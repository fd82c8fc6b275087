<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Park.ParkEdit" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>车主信息：<%: info.CarNum %></h2>
    <form data-act="Edit_Park" data-back="ParkList.aspx">
        <input type="hidden" name="ID" value="<%= info.ID %>" />
        <label>姓名 <input name="RealName" value="<%: info.RealName %>" /></label>
        <label>电话 <input name="Mobile" value="<%: info.Mobile %>" /></label>
        <label>身份证号 <input name="IDCard" value="<%: info.IDCard %>" /></label>
        <label>住址 <input name="HomeAddress" value="<%: info.HomeAddress %>" /></label>
        <button type="submit">保存</button>
    </form>
</asp:Content>
