<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Admin.AdminList" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>管理员</h2>
    <form id="f" data-filter-for="#t">
        部门 <select name="DepartID"><option value="0">全部</option>
            <% foreach (var d in departlist) { %><option value="<%= d.ID %>"><%: d.Name %></option><% } %>
        </select>
        角色 <select name="RoleID"><option value="0">全部</option>
            <% foreach (var r in rolelist) { %><option value="<%= r.ID %>"><%: r.Name %></option><% } %>
        </select>
        <button type="submit">查询</button> <a href="AdminAdd.aspx">新增</a>
    </form>
    <table id="t" data-find="Find_Admin" data-filter="#f" data-cols="ID,UserName,RealName,DepartName,RoleName" data-edit="AdminAdd.aspx?ID=" data-delete="Delete_Admin">
        <thead><tr><th>ID</th><th>用户名</th><th>姓名</th><th>部门</th><th>角色</th><th>操作</th></tr></thead>
        <tbody></tbody>
    </table>
    <div class="pager"></div>
</asp:Content>
