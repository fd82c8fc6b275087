<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Case.UploadAudio" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>上传录音</h2>
    <form data-act="Save_Annex" data-back="UploadImg.aspx?CaseID=<%: Request["CaseID"] %>&Method=<%: Request["Method"] %>">
        <input type="hidden" name="ID" value="0" />
        <input type="hidden" name="CaseID" value="<%: Request["CaseID"] %>" />
        <input type="hidden" name="Method" value="<%: Request["Method"] %>" />
        <input type="hidden" name="Type" value="2" />
        <label>录音 <input type="file" data-handle="upload_file_audio" data-target="Path" /></label>
        <label>地址 <input name="Path" /></label>
        <label>名称 <input name="Name" /></label>
        <label>备注 <textarea name="Back"></textarea></label>
        <button type="submit">保存</button>
    </form>
</asp:Content>
