<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="BLL.BaseAdmin" %>
<%@ Import Namespace="DAL" %>
<%@ Import Namespace="System.Linq" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <p>待审核 <b id="AuditCount"></b>，待办提醒 <b id="RemindCount"></b></p>
    <script>
        Site.call('Find_AuditCount').then(function (j) {
            document.getElementById('AuditCount').textContent = j.data.AuditCount;
            document.getElementById('RemindCount').textContent = j.data.RemindCount;
        });
    </script>
    <% var me = BLL.BusinessHelper.MyAdmin; string own = AdminDAL.FindOneByID(me.ID).Power;
       var power = (own != "" ? own : RoleDAL.FindOneByID(me.RoleID).Power).Split(',');
       var menus = MenuDAL.FindAll().Where(m => m.IsShow == 1 && (me.ID == 1 || power.Contains("menu-" + m.ID))).ToList(); %>
    <% foreach (var group in menus.Where(m => m.ParentID == 0)) { %>
    <h3><%= group.Name %></h3>
    <ul class="menu">
        <% foreach (var m in menus.Where(m => m.ParentID == group.ID)) { %>
        <li><a href="<%= m.Path %>"><%= m.Name %></a></li>
        <% } %>
    </ul>
    <% } %>
</asp:Content>
