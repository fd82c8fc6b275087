<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Menu.MenuAdd" %>
<%@ Import Namespace="System.Linq" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2><%= info.ID == 0 ? "新增菜单" : "编辑菜单" %></h2>
    <form data-act="Save_Menu" data-back="MenuList.aspx">
        <input type="hidden" name="ID" value="<%= info.ID %>" />
        <input type="hidden" name="Source" value="0" />
        <label>上级 <select name="ParentID"><option value="0">顶级菜单</option>
            <% foreach (var p in parentlist) { %><option value="<%= p.ID %>"<%= p.ID == info.ParentID ? " selected" : "" %>><%: p.Name %></option><% } %>
        </select></label>
        <label>名称 <input name="Name" value="<%: info.Name %>" /></label>
        <label>地址 <input name="Path" value="<%: info.Path %>" size="50" /></label>
        <p>按钮
            <% foreach (var b in btnslist) { %><label><input type="checkbox" name="Btns" value="<%: b.Method %>"<%= info.Btns.Split(',').Contains(b.Method) ? " checked" : "" %> /><%: b.Name %></label><% } %>
        </p>
        <label>排序 <input name="Sort" value="<%= info.Sort %>" /></label>
        <label>背景色 <input name="BgColor" value="<%: info.BgColor %>" /></label>
        <label>图标 <input name="Icon" value="<%: info.Icon %>" /></label>
        <label>显示 <select name="IsShow"><option value="1">显示</option><option value="0"<%= info.IsShow == 0 ? " selected" : "" %>>隐藏</option></select></label>
        <button type="submit">保存</button>
    </form>
</asp:Content>
