<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Config.ConfigAdd" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>配置</h2>
    <table>
        <tr><th>ID</th><td><%= info.ID %></td></tr>
        <tr><th>系统名称</th><td><%: info.WebName %></td></tr>
        <tr><th>单位名称</th><td><%: info.ComName %></td></tr>
        <tr><th>联系人</th><td><%: info.Contact %></td></tr>
        <tr><th>电话</th><td><%: info.Phone %></td></tr>
        <tr><th>地址</th><td><%: info.Address %></td></tr>
    </table>
    <p><a href="Index.aspx">修改系统设置</a></p>
</asp:Content>
