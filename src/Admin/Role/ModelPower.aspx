<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Role.ModelPower" %>
<%@ Import Namespace="System.Linq" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>系统权限：<%: info.Name %></h2>
    <form data-act="ModelPower_Role" data-back="RoleList.aspx">
        <input type="hidden" name="ID" value="<%= info.ID %>" />
        <% foreach (var s in Util.Common.SysName.Where(x => x.Key > 0)) { %>
        <label><input type="checkbox" name="ModelPower" value="<%= s.Key %>"<%= info.ModelPower.Split(',').Contains(s.Key.ToString()) ? " checked" : "" %> /><%: s.Value %></label>
        <% } %>
        <button type="submit">保存</button>
    </form>
</asp:Content>
