<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Case.CaseDataList" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>数据统计</h2>
    <form id="f">年度 <input name="Year" value="<%= DateTime.Now.Year %>" /> <button type="submit">统计</button></form>
    <div id="chart"></div>
    <script>
        // Find_ChartData：各状态的件数和占比，四组 Name/Value 数据各列成一张表
        function chart() {
            Site.call('Find_ChartData', { Year: document.getElementById('f').elements.Year.value }).then(function (j) {
                var d = j.data, html = '<p>案件 ' + d.TotalCount + ' 件，罚没 ' + d.TotalMoney + ' 元；办理中 ' + d.State1Count + '（' + d.State1Percent + '），待结案 '
                    + d.State2Count + '（' + d.State2Percent + '），已结案 ' + d.State3Count + '（' + d.State3Percent + '）</p>';
                [['每月案件数', d.ChartData1], ['按案由', d.ChartData2], ['按部门', d.ChartData3], ['每月罚没金额', d.ChartData4]].forEach(function (c) {
                    html += '<h3>' + c[0] + '</h3><table>' + c[1].map(function (r) { return '<tr><td>' + r.Name + '</td><td>' + r.Value + '</td></tr>'; }).join('') + '</table>';
                });
                document.getElementById('chart').innerHTML = html;
            });
        }
        document.getElementById('f').addEventListener('submit', function (e) { e.preventDefault(); chart(); });
        chart();
    </script>
</asp:Content>
