<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Case.DataInfo" %>
<%@ Import Namespace="System.Linq" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>案件文书：<%: info.Num %> <%: info.RealName %></h2>
    <p>案由 <%: info.CauseActionName %>，主办人 <%: info.ZBRRealName %>，审批进度 <%= info.NoteNum %></p>
    <% foreach (var parent in parentlist) { %>
    <h3><%: parent.Name %></h3>
    <ul class="menu">
        <% foreach (var m in menulist.Where(x => x.ParentID == parent.ID)) {
               bool open = parent.Sort * 100 + m.Sort <= maxnum;
               string url = m.Type == 1 ? "UploadImg.aspx?CaseID=" + ID + "&Method=" + m.Method : m.Method + ".aspx?id=" + ID; %>
        <li class="<%= GetClass(m.Name) %>">
            <% if (open) { %><a href="<%= url %>"><%: GetName(m.Name) %></a><% } else { %><%: GetName(m.Name) %><% } %>
            <%= annexlist.Any(x => x.Method == m.Method) ? "（有附件）" : "" %>
            <%= hasreadlist.Any(x => x.Method == m.Method) ? "<b class=\"blue\">已读</b>" : "" %>
        </li>
        <% } %>
    </ul>
    <% } %>
</asp:Content>
