<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Admin.AdminUpdate" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>个人资料</h2>
    <form data-act="Update_AdminInfo" data-back="AdminUpdate.aspx">
        <input type="hidden" name="ID" value="<%= info.ID %>" />
        <input type="hidden" name="Source" value="0" />
        <p>用户名：<%: info.UserName %></p>
        <label>姓名 <input name="RealName" value="<%: info.RealName %>" /></label>
        <label>头像 <img src="<%: info.HeadImg %>" height="60" alt="" /> <input name="HeadImg" value="<%: info.HeadImg %>" />
            <input type="file" data-handle="upload_file_o" data-target="HeadImg" /></label>
        <button type="submit">保存</button>
    </form>
</asp:Content>
