<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Easy.EasyList" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2><%= Type == 1 ? "责（限）改" : "当场处罚" %> <a href="EasyAdd.aspx?Type=<%= Type %>">新增</a></h2>
    <form id="f" data-filter-for="#t">
        <input type="hidden" name="Type" value="<%= Type %>" />
        <select name="DepartID">
            <option value="0">全部部门</option>
            <% foreach (var d in departlist) { %><option value="<%= d.ID %>"><%: d.Name %></option><% } %>
        </select>
        <select name="State"><option value="-1">全部状态</option><option value="0">办理中</option><option value="1">已结案</option></select>
        <button type="submit">查询</button>
    </form>
    <table id="t" data-find="Find_Easy" data-filter="#f" data-cols="ID,Num,RealName,PersonTypeText,Mobile,AFAddress,AFDate,PunishTypeText,PunishMoney,PerformTypeText,DepartName,ZBRRealName,State"
        data-edit="EasyAdd.aspx?id=" data-delete="Delete_Easy" data-links="文书=EasyDetail.aspx?ID=|缴费二维码=PayEwm.aspx?id=|电子发票=EBill.aspx?id=">
        <thead><tr><th>ID</th><th>编号</th><th>当事人</th><th>类型</th><th>电话</th><th>地点</th><th>时间</th><th>处罚</th><th>金额</th><th>缴纳</th><th>部门</th><th>执法人</th><th>状态</th><th></th></tr></thead>
        <tbody></tbody>
    </table>
    <div class="pager"></div>
</asp:Content>
