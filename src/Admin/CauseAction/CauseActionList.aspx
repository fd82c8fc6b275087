<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.CauseAction.CauseActionList" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>案由管理 <a href="CauseActionAdd.aspx">新增</a></h2>
    <form id="f" data-filter-for="#t">
        <select name="CauseTypeID">
            <option value="0">全部类型</option>
            <% foreach (var c in causetypelist) { %><option value="<%= c.ID %>"><%: c.Name %></option><% } %>
        </select>
        <button type="submit">查询</button>
    </form>
    <table id="t" data-find="Find_CauseAction" data-filter="#f" data-cols="ID,Num,Name,CauseTypeName,RangeName" data-edit="CauseActionAdd.aspx?id=" data-delete="Delete_CauseAction">
        <thead><tr><th>ID</th><th>编号</th><th>案由</th><th>类型</th><th>裁量基准</th><th></th></tr></thead>
        <tbody></tbody>
    </table>
    <div class="pager"></div>
</asp:Content>
