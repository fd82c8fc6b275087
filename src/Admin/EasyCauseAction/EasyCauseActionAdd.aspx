<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.EasyCauseAction.EasyCauseActionAdd" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>简易程序案由</h2>
    <form data-act="Save_EasyCauseAction" data-back="EasyCauseActionList.aspx">
        <input type="hidden" name="ID" value="<%= info.ID %>" />
        <label>类型 <select name="CauseTypeID">
            <% foreach (var c in causetypelist) { %><option value="<%= c.ID %>" <%= c.ID == info.CauseTypeID ? "selected" : "" %>><%: c.Name %></option><% } %>
        </select></label>
        <label>裁量基准 <select name="RangeID">
            <% foreach (var r in DAL.RangeDAL.FindAll()) { %><option value="<%= r.ID %>" <%= r.ID == info.RangeID ? "selected" : "" %>><%: r.Name %></option><% } %>
        </select></label>
        <label>编号 <input name="Num" value="<%= info.Num %>" /></label>
        <label>案由 <input name="Name" value="<%: info.Name %>" size="60" /></label>
        <label>条款 <input name="WhichOne" value="<%: info.WhichOne %>" /></label>
        <label>违反的规定 <textarea name="Violated"><%: info.Violated %></textarea></label>
        <label>处罚规定 <textarea name="Regular"><%: info.Regular %></textarea></label>
        <label>法律依据 <textarea name="LegalBasis"><%: info.LegalBasis %></textarea></label>
        <label>轻微 <textarea name="Light"><%: info.Light %></textarea></label>
        <label>一般 <textarea name="Commonly"><%: info.Commonly %></textarea></label>
        <label>严重 <textarea name="Serious"><%: info.Serious %></textarea></label>
        <button type="submit">保存</button>
    </form>
</asp:Content>
