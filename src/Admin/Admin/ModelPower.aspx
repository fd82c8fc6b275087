<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Admin.ModelPower" %>
<%@ Import Namespace="System.Linq" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>系统权限：<%: info.RealName %></h2>
    <form data-act="ModelPower_Admin" data-back="AdminList.aspx">
        <input type="hidden" name="ID" value="<%= info.ID %>" />
        <% foreach (var s in Util.Common.SysName.Where(x => x.Key > 0)) { %>
        <label><input type="checkbox" name="ModelPower" value="<%= s.Key %>"<%= info.ModelPower.Split(',').Contains(s.Key.ToString()) ? " checked" : "" %> /><%: s.Value %></label>
        <% } %>
        <button type="submit">保存</button>
    </form>
</asp:Content>
