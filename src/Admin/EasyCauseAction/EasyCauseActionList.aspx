<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.EasyCauseAction.EasyCauseActionList" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>简易程序案由 <a href="EasyCauseActionAdd.aspx">新增</a></h2>
    <table data-find="Find_EasyCauseAction" data-cols="ID,Num,Name,CauseTypeName,RangeName" data-edit="EasyCauseActionAdd.aspx?id=" data-delete="Delete_EasyCauseAction">
        <thead><tr><th>ID</th><th>编号</th><th>案由</th><th>类型</th><th>裁量基准</th><th></th></tr></thead>
        <tbody></tbody>
    </table>
    <div class="pager"></div>
</asp:Content>
