<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Park.ParkList" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>违停记录 <a href="ParkAdd.aspx">新增</a> <a href="Map.aspx">位置</a></h2>
    <p>我开出的违停单：<b><%= ParkCount %></b> 张</p>
    <form id="f" data-filter-for="#t">
        <select name="ZBRRealName"><option value="">执法人</option><% foreach (var u in userlist) { %><option><%: u.RealName %></option><% } %></select>
        <select name="XBRRealName"><option value="">协办人</option><% foreach (var u in userlist) { %><option><%: u.RealName %></option><% } %></select>
        <select name="DepartID">
            <option value="0">全部部门</option>
            <% foreach (var d in departlist) { %><option value="<%= d.ID %>"><%: d.Name %></option><% } %>
        </select>
        <select name="State"><option value="-1">全部状态</option><option value="0">未缴费</option><option value="1">已缴费</option><option value="2">已撤销</option></select>
        <button type="submit">查询</button>
    </form>
    <table id="t" data-find="Find_Park" data-filter="#f" data-cols="ID,CarNum,CarType,Address,ZBRRealName,DepartName,State,Type,RealName,PayMoney,HandleName,CreateDate"
        data-edit="ParkAdd.aspx?id=" data-delete="Delete_Park" data-acts="撤销=Cancel_Park"
        data-links="车主=ParkEdit.aspx?id=|缴费=Pay.aspx?id=|处罚=../ChuFa/ParkAdd.aspx?id=|告知单=ParkDetail.aspx?ID=|位置=Map.aspx?id=">
        <thead><tr><th>ID</th><th>车牌</th><th>车型</th><th>地点</th><th>执法人</th><th>部门</th><th>状态</th><th>类型</th><th>车主</th><th>金额</th><th>经办</th><th>时间</th><th></th></tr></thead>
        <tbody></tbody>
    </table>
    <div class="pager"></div>
    <form id="sign">记录 ID <input name="ID" size="4" /> <button type="submit">查看签名</button> <img id="SignName" height="60" /></form>
    <script>
        document.getElementById('sign').addEventListener('submit', function (e) {
            e.preventDefault();
            Site.call('Find_SignName', { ID: this.elements.ID.value }).then(function (j) { document.getElementById('SignName').src = j.data.SignName; });
        });
    </script>
</asp:Content>
