<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Menu.MenuList" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>菜单管理</h2>
    <form action="MenuAdd.aspx" method="get">上级菜单ID <input name="parentid" value="0" size="4" /> <button type="submit">新增</button></form>
    <table id="t" data-find="Find_Menu" data-cols="ID,ParentID,Name,Path,Btns,IsShow,Sort" data-edit="MenuAdd.aspx?ID=" data-delete="Delete_Menu">
        <thead><tr><th>ID</th><th>上级</th><th>名称</th><th>地址</th><th>按钮</th><th>显示</th><th>排序</th><th>操作</th></tr></thead>
        <tbody></tbody>
    </table>
    <form data-act="ReSort" data-back="MenuList.aspx">
        <input type="hidden" name="Table" value="m_menu" />
        菜单ID <input name="ID" size="4" /> 排序 <input name="Sort" size="4" /> <button type="submit">改排序</button>
    </form>
    <form data-show>
        <input type="hidden" name="Table" value="m_menu" />
        菜单ID <input name="ID" size="4" /> <select name="IsShow"><option value="1">显示</option><option value="0">隐藏</option></select>
        <button type="submit">改显示</button>
    </form>
</asp:Content>
