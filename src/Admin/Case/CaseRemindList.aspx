<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Case.CaseRemindList" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>到期提醒</h2>
    <p>待审核 <b id="AuditCount"></b>，待办提醒 <b id="RemindCount"></b></p>
    <table data-find="Find_CaseRemind" data-cols="ID,Num,RealName,CauseActionName,ZBRRealName,LADate,PunishDown" data-links="文书=DataInfo.aspx?ID=">
        <thead><tr><th>ID</th><th>编号</th><th>当事人</th><th>案由</th><th>主办人</th><th>立案时间</th><th>处罚期限</th><th></th></tr></thead>
        <tbody></tbody>
    </table>
    <script>
        Site.call('Find_AuditCount').then(function (j) {
            document.getElementById('AuditCount').textContent = j.data.AuditCount;
            document.getElementById('RemindCount').textContent = j.data.RemindCount;
        });
    </script>
</asp:Content>
