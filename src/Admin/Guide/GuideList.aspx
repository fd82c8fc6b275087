<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Guide.GuideList" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>指导书 <a href="GuideAdd.aspx">新增</a></h2>
    <table data-find="Find_Guide" data-cols="ID,Num,RealName,LegalName,Address,Mobile,DepartName,ZBRRealName,SignDate" data-edit="GuideAdd.aspx?id=" data-delete="Delete_Guide">
        <thead><tr><th>ID</th><th>编号</th><th>名称</th><th>负责人</th><th>地址</th><th>电话</th><th>部门</th><th>主办人</th><th>签收日期</th><th></th></tr></thead>
        <tbody></tbody>
    </table>
    <div class="pager"></div>
</asp:Content>
