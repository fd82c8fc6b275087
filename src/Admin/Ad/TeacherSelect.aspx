<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Ad.TeacherSelect" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>选择讲师</h2>
    <table id="t">
        <thead><tr><th>ID</th><th>名称</th></tr></thead>
        <tbody></tbody>
    </table>
</asp:Content>
