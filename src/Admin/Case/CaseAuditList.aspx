<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Case.CaseAuditList" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>案件审核（<%: depart.Name %>）</h2>
    <form id="f" data-filter-for="#t">
        <select name="DepartID">
            <option value="0">全部部门</option>
            <% foreach (var d in departlist) { %><option value="<%= d.ID %>" <%= d.ID == departid ? "selected" : "" %>><%: d.Name %></option><% } %>
        </select>
        <select name="CauseActionID">
            <option value="0">全部案由</option>
            <% foreach (var c in causeactionlist) { %><option value="<%= c.ID %>"><%: c.Name %></option><% } %>
        </select>
        <select name="ZBRRealName"><option value="">主办人</option><% foreach (var u in userlist) { %><option><%: u.RealName %></option><% } %></select>
        <select name="XBRRealName"><option value="">协办人</option><% foreach (var u in userlist) { %><option><%: u.RealName %></option><% } %></select>
        <select name="State"><option value="0">全部状态</option><option value="1">办理中</option><option value="2">待结案</option><option value="3">已结案</option></select>
        案发 <input name="AFBeginDate" type="date" /> - <input name="AFEndDate" type="date" />
        立案 <input name="LABeginDate" type="date" /> - <input name="LAEndDate" type="date" />
        <button type="submit">查询</button>
        <button type="button" data-export="Export_AuditCase" data-filter="#f">导出</button>
    </form>
    <table id="t" data-find="Find_CaseAuditList" data-filter="#f" data-cols="ID,Num,RealName,CauseActionName,DepartName,ZBRRealName,XBRRealName,AFDate,State"
        data-links="文书=DataInfo.aspx?ID=" data-acts="取消审核=Cancel_Audit|结案=Settle_Case|取消结案=CancelSettle_Case">
        <thead><tr><th>ID</th><th>编号</th><th>当事人</th><th>案由</th><th>部门</th><th>主办人</th><th>协办人</th><th>案发时间</th><th>状态</th><th></th></tr></thead>
        <tbody></tbody>
    </table>
    <div class="pager"></div>
</asp:Content>
