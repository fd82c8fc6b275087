<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Role.RoleList" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>角色管理</h2>
    <p><a href="RoleAdd.aspx">新增</a></p>
    <table id="t" data-find="Find_Role" data-cols="ID,Name,AuditNum,ModelPower,Sort" data-edit="RoleAdd.aspx?ID=" data-delete="Delete_Role">
        <thead><tr><th>ID</th><th>名称</th><th>审核级别</th><th>系统权限</th><th>排序</th><th>操作</th></tr></thead>
        <tbody></tbody>
    </table>
    <div class="pager"></div>
</asp:Content>
