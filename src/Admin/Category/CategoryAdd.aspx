<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Category.CategoryAdd" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2><%= info.ID == 0 ? "新增分类" : "编辑分类" %></h2>
    <form data-act="Save_Category" data-back="CategoryList.aspx">
        <input type="hidden" name="ID" value="<%= info.ID %>" />
        <input type="hidden" name="Source" value="0" />
        <input type="hidden" name="ParentID" value="<%= info.ParentID %>" />
        <p>上级：<%: parent.Name %></p>
        <label>名称 <input name="Name" value="<%: info.Name %>" /></label>
        <label>排序 <input name="Sort" value="<%= info.Sort %>" /></label>
        <button type="submit">保存</button>
    </form>
</asp:Content>
