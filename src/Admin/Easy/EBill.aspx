<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Easy.EBill" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>电子发票：<%: info.RealName %> <%: info.Mobile %></h2>
    <div><%= EBillContext %></div>
    <form data-act="Save_EBill" data-back="EasyList.aspx?Type=<%= info.Type %>">
        <input type="hidden" name="ID" value="<%= info.ID %>" />
        <label>电子发票 <input type="file" data-handle="upload_file_o" data-target="EBill" /></label>
        <label>电子发票（上传或粘贴） <textarea name="EBill"><%: EBillContext %></textarea></label>
        <button type="submit">发送</button>
    </form>
</asp:Content>
