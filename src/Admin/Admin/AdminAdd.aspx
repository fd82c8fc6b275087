<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Admin.AdminAdd" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2><%= info.ID == 0 ? "新增管理员" : "编辑管理员" %></h2>
    <% if (info.ID != 0) { %><p><a href="AdminPower.aspx?id=<%= info.ID %>">菜单权限</a> <a href="ModelPower.aspx?id=<%= info.ID %>">系统权限</a></p><% } %>
    <form data-act="Save_Admin" data-back="AdminList.aspx">
        <input type="hidden" name="ID" value="<%= info.ID %>" />
        <input type="hidden" name="Source" value="0" />
        <input type="hidden" name="Power" value="<%: info.Power %>" />
        <label>部门 <select name="DepartID">
            <% foreach (var d in departlist) { %><option value="<%= d.ID %>"<%= d.ID == info.DepartID ? " selected" : "" %>><%: d.Name %></option><% } %>
        </select></label>
        <label>角色 <select name="RoleID">
            <% foreach (var r in rolelist) { %><option value="<%= r.ID %>"<%= r.ID == info.RoleID ? " selected" : "" %>><%: r.Name %></option><% } %>
        </select></label>
        <label>用户名 <input name="UserName" value="<%: info.UserName %>" /></label>
        <label>姓名 <input name="RealName" value="<%: info.RealName %>" /></label>
        <label>密码 <input name="UserPwd" type="password" placeholder="<%= info.ID == 0 ? "" : "不修改请留空" %>" /></label>
        <label>性别 <input type="radio" name="Sex" value="男"<%= info.Sex != "女" ? " checked" : "" %> />男
            <input type="radio" name="Sex" value="女"<%= info.Sex == "女" ? " checked" : "" %> />女</label>
        <button type="submit">保存</button>
    </form>
</asp:Content>
