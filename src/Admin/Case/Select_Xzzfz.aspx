<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Case.Select_Xzzfz" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>选择执法证（<%: config.WebName %>）</h2>
    <form data-act="Upload_Img" data-back="DataInfo.aspx?ID=<%= CaseID %>">
        <input type="hidden" name="ID" value="<%= annex.ID %>" />
        <input type="hidden" name="CaseID" value="<%= CaseID %>" />
        <input type="hidden" name="Method" value="<%: Method %>" />
        <input type="hidden" name="Type" value="1" />
        <% foreach (var u in UserList) { %>
        <label><input type="checkbox" name="Imgs" value="<%: u.LawImg %>" /> <%: u.RealName %> <%: u.LawNum %> <img src="<%: u.LawImg %>" height="80" /></label>
        <% } %>
        <label>备注 <textarea name="Back"><%: Back %></textarea></label>
        <button type="submit">提交</button>
    </form>
</asp:Content>
