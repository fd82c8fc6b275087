<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Btns.BtnsList" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>按钮管理</h2>
    <p><a href="BtnsAdd.aspx">新增</a></p>
    <table id="t" data-find="Find_Btns" data-cols="ID,Name,Method,Color,Sort" data-edit="BtnsAdd.aspx?ID=" data-delete="Delete_Btns">
        <thead><tr><th>ID</th><th>名称</th><th>方法</th><th>颜色</th><th>排序</th><th>操作</th></tr></thead>
        <tbody></tbody>
    </table>
    <div class="pager"></div>
</asp:Content>
