<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Role.RoleAdd" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2><%= info.ID == 0 ? "新增角色" : "编辑角色" %></h2>
    <% if (info.ID != 0) { %><p><a href="RolePower.aspx?id=<%= info.ID %>">菜单权限</a> <a href="ModelPower.aspx?id=<%= info.ID %>">系统权限</a></p><% } %>
    <form data-act="Save_Role" data-back="RoleList.aspx">
        <input type="hidden" name="ID" value="<%= info.ID %>" />
        <input type="hidden" name="Power" value="<%: info.Power %>" />
        <input type="hidden" name="ModelPower" value="<%: info.ModelPower %>" />
        <label>名称 <input name="Name" value="<%: info.Name %>" /></label>
        <label>审核级别 <select name="AuditNum">
            <% for (int i = 0; i <= 6; i++) { %><option value="<%= i %>"<%= i == info.AuditNum ? " selected" : "" %>><%= i %></option><% } %>
        </select></label>
        <button type="submit">保存</button>
    </form>
</asp:Content>
