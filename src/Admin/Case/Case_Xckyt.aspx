<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Case.Case_Xckyt" %>
<%@ Import Namespace="System.Linq" %>
<script runat="server">string D(DateTime d) { return d.Year <= 1900 ? "" : d.ToString(d.TimeOfDay.Ticks == 0 ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm"); }</script>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h2>现场勘验图</h2>
<p>案号：<%: info.DocNum %><%: info.Num %>　当事人：<%: info.RealName %>　案由：<%: info.CauseActionName %>　发案：<%: D(info.AFDate) %> <%: info.AFAddress %>　承办人：<%: info.ZBRRealName %> <%: info.XBRRealNames %>　<%: config.ComName %></p>
<p>附件：<% foreach (var img in Imgs) { %><a href="<%: img %>"><img src="<%: img %>" height="60" alt="<%: img %>"></a> <% } %><a href="UploadImg.aspx?CaseID=<%= info.ID %>&amp;Method=Case_Xckyt">管理附件</a></p>
<form data-act="Save_CaseXckyt" data-back="<%: Request.RawUrl %>">
<input type="hidden" name="ID" value="<%= entity.ID %>"><input type="hidden" name="CaseID" value="<%= info.ID %>">
<label>批注 <textarea name="Back"><%: entity.Back %></textarea></label>
<label>图片 <input name="Img" value="<%: entity.Img %>"> <input type="file" data-handle="upload_file_o" data-target="Img"></label>
<label>拍摄内容 <textarea name="PhotoContext"><%: entity.PhotoContext %></textarea></label>
<label>拍摄时间 <input name="PhotoDate" value="<%= D(entity.PhotoDate) %>"></label>
<label>制图人 <input name="MakeName" value="<%: entity.MakeName %>"></label>
<label>当事人 <input name="PersonName" value="<%: entity.PersonName %>"></label>
<label>当事人签名日期 <input name="PersonDate" value="<%= D(entity.PersonDate) %>"></label>
<label>见证人 <input name="EvidenceName" value="<%: entity.EvidenceName %>"></label>
<label>见证日期 <input name="EvidenceDate" value="<%= D(entity.EvidenceDate) %>"></label>
<label>勘验人 <input name="InquestName" value="<%: entity.InquestName %>"></label>
<label>勘验日期 <input name="InquestDate" value="<%= D(entity.InquestDate) %>"></label>
<label>当事人地址 <input name="PersonAddress" value="<%: entity.PersonAddress %>"></label>
<label>当事人电话 <input name="PersonPhone" value="<%: entity.PersonPhone %>"></label>
<label>附件 <input name="Imgs" value="<%: string.Join(",", Imgs) %>"> <input type="file" data-handle="upload_file_o" data-target="Imgs"></label>
<button type="submit">保存</button>
</form>
</asp:Content>
