<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.CauseType.CauseTypeList" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>案由类型 <a href="CauseTypeAdd.aspx">新增</a></h2>
    <table data-find="Find_CauseType" data-cols="ID,Name,Sort" data-edit="CauseTypeAdd.aspx?id=" data-delete="Delete_CauseType">
        <thead><tr><th>ID</th><th>名称</th><th>排序</th><th></th></tr></thead>
        <tbody></tbody>
    </table>
    <div class="pager"></div>
</asp:Content>
