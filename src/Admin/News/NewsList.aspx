<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.News.NewsList" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>新闻管理</h2>
    <form id="f" data-filter-for="#t">
        分类 <select name="NewsTypeID"><option value="0">全部</option>
            <% foreach (var t in newstypelist) { %><option value="<%= t.ID %>"><%: t.Name %></option><% } %>
        </select>
        <button type="submit">查询</button> <a href="NewsAdd.aspx">新增</a>
    </form>
    <table id="t" data-find="Find_News" data-filter="#f" data-cols="ID,NewsTypeID,Title,ClickCount,Sort,CreateDate" data-edit="NewsAdd.aspx?ID=" data-delete="Delete_News">
        <thead><tr><th>ID</th><th>分类</th><th>标题</th><th>浏览量</th><th>排序</th><th>时间</th><th>操作</th></tr></thead>
        <tbody></tbody>
    </table>
    <div class="pager"></div>
</asp:Content>
