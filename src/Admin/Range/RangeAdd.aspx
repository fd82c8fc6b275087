<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Range.RangeAdd" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>裁量基准</h2>
    <form data-act="Save_Range" data-back="RangeList.aspx">
        <input type="hidden" name="ID" value="<%= info.ID %>" />
        <label>名称 <input name="Name" value="<%: info.Name %>" /></label>
        <label>排序 <input name="Sort" value="<%= info.Sort %>" /></label>
        <button type="submit">保存</button>
    </form>
</asp:Content>
