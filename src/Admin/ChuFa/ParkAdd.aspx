<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.ChuFa.ParkAdd" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>违停处罚：<%: info.CarNum %> <%: info.Address %></h2>
    <form data-act="ChuFa_Park" data-back="../Park/ParkList.aspx">
        <input type="hidden" name="ID" value="<%= info.ID %>" />
        <label>被处罚人 <input name="RealName" value="<%: info.RealName %>" /></label>
        <label>电话 <input name="Mobile" value="<%: info.Mobile %>" /></label>
        <label>身份证号 <input name="IDCard" value="<%: info.IDCard %>" /></label>
        <label>住址 <input name="HomeAddress" value="<%: info.HomeAddress %>" /></label>
        <button type="submit">处罚</button>
    </form>
</asp:Content>
