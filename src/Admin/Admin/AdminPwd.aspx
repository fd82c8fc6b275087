<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Admin.AdminPwd" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>修改密码</h2>
    <form data-act="Update_Pwd" data-back="/Admin/Index.aspx">
        <input type="hidden" name="Source" value="0" />
        <label>旧密码 <input name="OldPwd" type="password" /></label>
        <label>新密码 <input name="NewPwd" type="password" /></label>
        <button type="submit">保存</button>
    </form>
</asp:Content>
