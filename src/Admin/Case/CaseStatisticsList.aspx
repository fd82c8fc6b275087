<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Case.CaseStatisticsList" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>案件统计（<%: depart.Name %>）</h2>
    <form id="f" data-filter-for="#t">
        <input name="Year" placeholder="年度" />
        <select name="PersonType"><option value="0">全部当事人</option><option value="1">个人</option><option value="2">单位</option></select>
        <select name="DepartID">
            <option value="0">全部部门</option>
            <% foreach (var d in departlist) { %><option value="<%= d.ID %>" <%= d.ID == departid ? "selected" : "" %>><%: d.Name %></option><% } %>
        </select>
        <select name="CauseActionID">
            <option value="0">全部案由</option>
            <% foreach (var c in causeactionlist) { %><option value="<%= c.ID %>"><%: c.Name %></option><% } %>
        </select>
        <select name="CauseFromID">
            <option value="0">全部来源</option>
            <% foreach (var c in causefromlist) { %><option value="<%= c.ID %>"><%: c.Name %></option><% } %>
        </select>
        <select name="CauseTypeID">
            <option value="0">全部类型</option>
            <% foreach (var c in causetypelist) { %><option value="<%= c.ID %>"><%: c.Name %></option><% } %>
        </select>
        <select name="ZBRRealName"><option value="">主办人</option><% foreach (var u in userlist) { %><option><%: u.RealName %></option><% } %></select>
        <select name="XBRRealName"><option value="">协办人</option><% foreach (var u in userlist) { %><option><%: u.RealName %></option><% } %></select>
        <select name="State"><option value="0">全部状态</option><option value="1">办理中</option><option value="2">待结案</option><option value="3">已结案</option></select>
        <input name="Grade" placeholder="情节" />
        罚没 <input name="MinMoney" size="6" /> - <input name="MaxMoney" size="6" />
        立案 <input name="LABeginDate" type="date" /> - <input name="LAEndDate" type="date" />
        结案 <input name="JABeginDate" type="date" /> - <input name="JAEndDate" type="date" />
        <button type="submit">查询</button>
        <button type="button" data-export="Export_StatisticsCase" data-filter="#f">导出</button>
    </form>
    <p id="total"></p>
    <table id="t" data-find="Find_CaseStatisticsList" data-filter="#f" data-cols="ID,NumText,RealName,CauseActionName,CauseTypeName,DepartName,ZBRRealName,LADate,JADate,State" data-links="文书=DataInfo.aspx?ID=">
        <thead><tr><th>ID</th><th>文号</th><th>当事人</th><th>案由</th><th>类型</th><th>部门</th><th>主办人</th><th>立案时间</th><th>结案时间</th><th>状态</th><th></th></tr></thead>
        <tbody></tbody>
    </table>
    <div class="pager"></div>
    <script>
        // 合计行（TotalRow）：罚没总额和案件数
        function total() {
            var data = {};
            new FormData(document.getElementById('f')).forEach(function (v, k) { data[k] = v; });
            Site.call('Find_CaseStatisticsList', data).then(function (j) {
                document.getElementById('total').innerHTML = '合计：罚没 ' + j.data.TotalRow.TotalMoney + ' 元，案件 ' + j.data.TotalRow.TotalCount + ' 件';
            });
        }
        document.getElementById('f').addEventListener('submit', total);
        total();
    </script>
</asp:Content>
