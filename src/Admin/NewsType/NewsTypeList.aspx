<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.NewsType.NewsTypeList" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>新闻分类</h2>
    <p><a href="NewsTypeAdd.aspx">新增</a></p>
    <table id="t" data-find="Find_NewsType" data-cols="ID,Name,Sort" data-edit="NewsTypeAdd.aspx?ID=" data-delete="Delete_NewsType">
        <thead><tr><th>ID</th><th>名称</th><th>排序</th><th>操作</th></tr></thead>
        <tbody></tbody>
    </table>
    <div class="pager"></div>
</asp:Content>
