<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.NewsType.NewsTypeAdd" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2><%= info.ID == 0 ? "新增新闻分类" : "编辑新闻分类" %></h2>
    <form data-act="Save_NewsType" data-back="NewsTypeList.aspx">
        <input type="hidden" name="ID" value="<%= info.ID %>" />
        <input type="hidden" name="Source" value="0" />
        <label>名称 <input name="Name" value="<%: info.Name %>" /></label>
        <label>排序 <input name="Sort" value="<%= info.Sort %>" /></label>
        <button type="submit">保存</button>
    </form>
</asp:Content>
