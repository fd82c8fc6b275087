<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Depart.DepartAdd" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2><%= info.ID == 0 ? "新增部门" : "编辑部门" %></h2>
    <form data-act="Save_Depart" data-back="DepartList.aspx">
        <input type="hidden" name="ID" value="<%= info.ID %>" />
        <label>编号 <input name="Num" value="<%: info.Num %>" /></label>
        <label>名称 <input name="Name" value="<%: info.Name %>" /></label>
        <label>文号 <input name="DocNum" value="<%: info.DocNum %>" /></label>
        <label>排序 <input name="Sort" value="<%= info.Sort %>" /></label>
        <button type="submit">保存</button>
    </form>
</asp:Content>
