<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Case.EasyList" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>案由案件</h2>
    <form id="f" data-filter-for="#t">
        <select name="CauseActionID">
            <option value="0">全部案由</option>
            <% foreach (var c in causeactionlist) { %><option value="<%= c.ID %>"><%: c.Name %></option><% } %>
        </select>
        <button type="submit">查询</button>
    </form>
    <table id="t" data-find="Find_Case" data-filter="#f" data-cols="ID,Num,RealName,CauseActionName,DepartName,AFDate,State" data-links="文书=DataInfo.aspx?ID=">
        <thead><tr><th>ID</th><th>编号</th><th>当事人</th><th>案由</th><th>部门</th><th>案发时间</th><th>状态</th><th></th></tr></thead>
        <tbody></tbody>
    </table>
    <div class="pager"></div>
</asp:Content>
