<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Role.RolePower" %>
<%@ Import Namespace="System.Linq" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>菜单权限：<%: info.Name %></h2>
    <form data-act="Power_Role" data-back="RoleList.aspx">
        <input type="hidden" name="ID" value="<%= info.ID %>" />
        <% foreach (var p in parentlist) { %>
        <h3><label><input type="checkbox" name="Power" value="menu-<%= p.ID %>"<%= power.Contains("menu-" + p.ID) ? " checked" : "" %> /><%: p.Name %></label></h3>
        <ul>
            <% foreach (var m in menulist.Where(x => x.ParentID == p.ID)) { %>
            <li><label><input type="checkbox" name="Power" value="menu-<%= m.ID %>"<%= power.Contains("menu-" + m.ID) ? " checked" : "" %> /><%: m.Name %></label>
                <% foreach (var b in btnslist.Where(x => m.Btns.Split(',').Contains(x.Method))) { string key = "btn-" + m.ID + "-" + b.Method; %>
                <label><input type="checkbox" name="Power" value="<%: key %>"<%= power.Contains(key) ? " checked" : "" %> /><%: b.Name %></label>
                <% } %>
            </li>
            <% } %>
        </ul>
        <% } %>
        <button type="submit">保存</button>
    </form>
</asp:Content>
