<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Park.Map" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>违停位置</h2>
    <form id="f"><input type="hidden" name="State" value="-1" /></form>
    <table data-find="Find_Park" data-filter="#f" data-cols="ID,CarNum,Address,Lat,Lng,CreateDate" data-size="100">
        <thead><tr><th>ID</th><th>车牌</th><th>地点</th><th>纬度</th><th>经度</th><th>时间</th><th></th></tr></thead>
        <tbody></tbody>
    </table>
    <div class="pager"></div>
</asp:Content>
