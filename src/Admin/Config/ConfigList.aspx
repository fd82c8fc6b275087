<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Config.ConfigList" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>配置列表</h2>
    <table>
        <thead><tr><th>ID</th><th>配置</th></tr></thead>
        <tbody><tr><td>1</td><td><a href="ConfigAdd.aspx?id=1">系统设置</a></td></tr></tbody>
    </table>
</asp:Content>
