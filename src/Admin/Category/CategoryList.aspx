<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Category.CategoryList" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>产品分类</h2>
    <form action="CategoryAdd.aspx" method="get">上级分类ID <input name="parentid" value="0" size="4" /> <button type="submit">新增</button></form>
    <table id="t" data-find="Find_Category" data-cols="ID,ParentID,Name,Sort" data-edit="CategoryAdd.aspx?ID=" data-delete="Delete_Category">
        <thead><tr><th>ID</th><th>上级</th><th>名称</th><th>排序</th><th>操作</th></tr></thead>
        <tbody></tbody>
    </table>
</asp:Content>
