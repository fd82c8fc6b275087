<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Case.UploadImg" %>
<script runat="server">
    string D(DateTime d) { return d <= Util.DateHelper.DefaultDate ? "" : d.ToString("yyyy-MM-dd HH:mm"); }
</script>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2><%: config.WebName %> 附件：<%: info.Num %> <%: info.RealName %> <%: Method %></h2>
    <p><a href="DataInfo.aspx?ID=<%= CaseID %>">返回文书</a></p>
    <div><% foreach (var img in Imgs) { %><a href="<%: img %>"><img src="<%: img %>" width="160" /></a> <% } %></div>
    <form data-act="Upload_Img" data-back="DataInfo.aspx?ID=<%= CaseID %>">
        <input type="hidden" name="ID" value="<%= annex.ID %>" />
        <input type="hidden" name="CaseID" value="<%= CaseID %>" />
        <input type="hidden" name="Method" value="<%: Method %>" />
        <input type="hidden" name="Type" value="1" />
        <label>图片 <input type="file" data-handle="upload_file_o" data-target="Imgs" /></label>
        <label>图片地址 <textarea name="Imgs" data-append="1"><%: annex.Path %></textarea></label>
        <% if (Method == "File_Fkpj") { %>
        <label>票据号 <input name="BillNum" value="<%: info.BillNum %>" /></label>
        <label>缴款日期 <input name="PayDate" value="<%= D(info.PayDate) %>" /></label>
        <% } %>
        <% if (Method.EndsWith("_Send")) { %>
        <label>送达日期 <input name="SendDate" value="<%= D(annex.SendDate) %>" /></label>
        <% } %>
        <label>备注 <textarea name="Back"><%: Back %></textarea></label>
        <button type="submit">提交</button>
    </form>
    <h3>录音 <a href="UploadAudio.aspx?CaseID=<%= CaseID %>&Method=<%: Method %>">上传录音</a></h3>
    <ul>
        <% foreach (var a in AudioList) { %>
        <li><a href="<%: a.Path %>"><%: a.Name %></a> <a href="VoiceEwm.aspx?Path=<%: HttpUtility.UrlEncode(a.Path) %>">二维码</a>
            <button type="button" data-call="Delete_Annex" data-args='{"ID":<%= a.ID %>}'>删除</button></li>
        <% } %>
    </ul>
    <h3>录像 <a href="UploadVideo.aspx?CaseID=<%= CaseID %>&Method=<%: Method %>">上传录像</a></h3>
    <ul>
        <% foreach (var v in VideoList) { %>
        <li><a href="VideoPlayer.aspx?Path=<%: HttpUtility.UrlEncode(v.Path) %>"><%: v.Name %></a> <a href="VideoEwm.aspx?Path=<%: HttpUtility.UrlEncode(v.Path) %>">二维码</a>
            <a href="UploadVideo.aspx?ID=<%= v.ID %>&CaseID=<%= CaseID %>&Method=<%: Method %>">修改</a>
            <button type="button" data-call="Delete_Annex" data-args='{"ID":<%= v.ID %>}'>删除</button></li>
        <% } %>
    </ul>
</asp:Content>
