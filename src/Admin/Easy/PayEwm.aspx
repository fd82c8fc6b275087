<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Easy.PayEwm" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>缴费二维码：<%: info.RealName %> <%= info.PunishMoney %> 元</h2>
    <div><%= PayEwmContext %></div>
    <form data-act="Save_PayEwm" data-back="EasyList.aspx?Type=<%= info.Type %>">
        <input type="hidden" name="ID" value="<%= info.ID %>" />
        <label>二维码 <input type="file" data-handle="upload_file_o" data-target="PayEwm" /></label>
        <label>二维码（上传或粘贴） <textarea name="PayEwm"><%: PayEwmContext %></textarea></label>
        <button type="submit">保存</button>
    </form>
</asp:Content>
