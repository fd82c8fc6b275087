<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Btns.BtnsAdd" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2><%= info.ID == 0 ? "新增按钮" : "编辑按钮" %></h2>
    <form data-act="Save_Btns" data-back="BtnsList.aspx">
        <input type="hidden" name="ID" value="<%= info.ID %>" />
        <input type="hidden" name="Source" value="0" />
        <label>名称 <input name="name" value="<%: info.Name %>" /></label>
        <label>方法 <input name="method" value="<%: info.Method %>" /></label>
        <label>颜色 <input name="color" value="<%: info.Color %>" /></label>
        <label>排序 <input name="sort" value="<%= info.Sort %>" /></label>
        <button type="submit">保存</button>
    </form>
</asp:Content>
