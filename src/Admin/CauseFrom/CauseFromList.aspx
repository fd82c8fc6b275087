<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.CauseFrom.CauseFromList" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>案件来源 <a href="CauseFromAdd.aspx">新增</a></h2>
    <table data-find="Find_CauseFrom" data-cols="ID,Name,Sort" data-edit="CauseFromAdd.aspx?id=" data-delete="Delete_CauseFrom">
        <thead><tr><th>ID</th><th>名称</th><th>排序</th><th></th></tr></thead>
        <tbody></tbody>
    </table>
    <div class="pager"></div>
</asp:Content>
