<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Case.UploadVideo" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>上传录像</h2>
    <form data-act="Save_Annex" data-back="UploadImg.aspx?CaseID=<%= CaseID %>&Method=<%: Method %>">
        <input type="hidden" name="ID" value="<%= ID %>" />
        <input type="hidden" name="CaseID" value="<%= CaseID %>" />
        <input type="hidden" name="Method" value="<%: Method %>" />
        <input type="hidden" name="Type" value="3" />
        <label>录像 <input type="file" data-handle="upload_file_video" data-target="Path" /></label>
        <label>地址 <input name="Path" value="<%: annex.Path %>" /></label>
        <label>名称 <input name="Name" value="<%: annex.Name %>" /></label>
        <label>备注 <textarea name="Back"><%: annex.Back %></textarea></label>
        <button type="submit">保存</button>
    </form>
</asp:Content>
