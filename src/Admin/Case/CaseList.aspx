<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Case.CaseList" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>案件列表 <a href="CaseAdd.aspx">新增案件</a></h2>
    <p>我的最新案件：<a href="DataInfo.aspx?ID=<%= maxid %>"><%= maxid %></a>（<%: depart.Name %>）</p>
    <form id="f" data-filter-for="#t">
        <select name="DepartID">
            <option value="0">全部部门</option>
            <% foreach (var d in departlist) { %><option value="<%= d.ID %>" <%= d.ID == departid ? "selected" : "" %>><%: d.Name %></option><% } %>
        </select>
        <select name="CauseActionID">
            <option value="0">全部案由</option>
            <% foreach (var c in causeactionlist) { %><option value="<%= c.ID %>"><%: c.Name %></option><% } %>
        </select>
        <select name="State"><option value="0">全部状态</option><option value="1">办理中</option><option value="2">待结案</option><option value="3">已结案</option></select>
        案发 <input name="AFBeginDate" type="date" /> - <input name="AFEndDate" type="date" />
        立案 <input name="LABeginDate" type="date" /> - <input name="LAEndDate" type="date" />
        <button type="submit">查询</button>
    </form>
    <table id="t" data-find="Find_Case" data-filter="#f" data-cols="ID,Num,RealName,CauseActionName,DepartName,AFDate,State,PunishDown,PaymentDown"
        data-edit="CaseAdd.aspx?id=" data-delete="Delete_Case" data-links="文书=DataInfo.aspx?ID=|案由=UpdateCauseAction.aspx?ID=|删除申请=CaseDelete.aspx?ID="
        data-acts="结案=Settle_Case|取消结案=CancelSettle_Case">
        <thead><tr><th>ID</th><th>编号</th><th>当事人</th><th>案由</th><th>部门</th><th>案发时间</th><th>状态</th><th>处罚期限</th><th>缴款期限</th><th></th></tr></thead>
        <tbody></tbody>
    </table>
    <div class="pager"></div>
</asp:Content>
