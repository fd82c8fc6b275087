<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Case.CaseDelete" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>删除案件</h2>
    <p>编号 <%: info.Num %>，当事人 <%: info.RealName %>，案由 <%: info.CauseActionName %></p>
    <form data-act="Delete_Case" data-back="CaseList.aspx">
        <input type="hidden" name="IDs" value="<%= info.ID %>" />
        <input type="hidden" name="DeleteType" value="<%= info.DeleteType %>" />
        <label>部门 <select name="DepartID">
            <% foreach (var d in departlist) { %><option value="<%= d.ID %>" <%= d.ID == info.DepartID ? "selected" : "" %>><%: d.Name %></option><% } %>
        </select></label>
        <button type="submit">删除</button>
    </form>
</asp:Content>
