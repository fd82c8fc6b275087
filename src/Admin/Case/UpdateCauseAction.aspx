<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Case.UpdateCauseAction" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>修改案由：<%: info.Num %> <%: info.RealName %></h2>
    <form data-act="Update_CauseAction" data-back="CaseList.aspx">
        <input type="hidden" name="ID" value="<%= info.ID %>" />
        <label>案由 <input name="CauseActionName" value="<%: info.CauseActionName %>" size="60" /></label>
        <button type="submit">保存</button>
    </form>
</asp:Content>
