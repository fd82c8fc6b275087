<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Range.RangeList" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>裁量基准 <a href="RangeAdd.aspx">新增</a></h2>
    <table data-find="Find_Range" data-cols="ID,Name,Sort" data-edit="RangeAdd.aspx?id=" data-delete="Delete_Range">
        <thead><tr><th>ID</th><th>名称</th><th>排序</th><th></th></tr></thead>
        <tbody></tbody>
    </table>
    <div class="pager"></div>
</asp:Content>
