<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Ad.AdList" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>广告管理</h2>
    <form id="f" data-filter-for="#t">
        位置 <input name="Position" value="0" size="4" />
        <button type="submit">查询</button> <a href="AdAdd.aspx">新增</a>
    </form>
    <table id="t" data-find="Find_Ad" data-filter="#f" data-cols="ID,Name,Img,Link,Position,Type,SID,Sort,BeginDate,EndDate" data-edit="AdAdd.aspx?ID=" data-delete="Delete_Ad">
        <thead><tr><th>ID</th><th>名称</th><th>图片</th><th>链接</th><th>位置</th><th>类型</th><th>关联ID</th><th>排序</th><th>开始</th><th>结束</th><th>操作</th></tr></thead>
        <tbody></tbody>
    </table>
    <div class="pager"></div>
</asp:Content>
