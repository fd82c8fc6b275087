<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Case.Case_Xczpjsm" %>
<%@ Import Namespace="System.Linq" %>
<script runat="server">string D(DateTime d) { return d.Year <= 1900 ? "" : d.ToString(d.TimeOfDay.Ticks == 0 ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm"); }</script>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h2>现场照片</h2>
<p>案号：<%: info.DocNum %><%: info.Num %>　当事人：<%: info.RealName %>　案由：<%: info.CauseActionName %>　发案：<%: D(info.AFDate) %> <%: info.AFAddress %>　承办人：<%: info.ZBRRealName %> <%: info.XBRRealNames %>　<%: config.ComName %></p>
<p>附件：<% foreach (var img in Imgs) { %><a href="<%: img %>"><img src="<%: img %>" height="60" alt="<%: img %>"></a> <% } %><a href="UploadImg.aspx?CaseID=<%= info.ID %>&amp;Method=Case_Xczpjsm">管理附件</a></p>
<% foreach (var row in list.Where(x => x.ID > 0).Concat(new[] { new Model.CaseXczpjsmInfo() })) { %>
<form data-act="Save_CaseXczpjsm" data-back="<%: Request.RawUrl %>">
<input type="hidden" name="ID" value="<%= row.ID %>"><input type="hidden" name="CaseID" value="<%= info.ID %>">
<label>批注 <textarea name="Back"><%: row.Back %></textarea></label>
<label>序号 <input name="Arrange" value="<%= row.Arrange %>"></label>
<label>拍摄内容 <textarea name="PhotoContext"><%: row.PhotoContext %></textarea></label>
<label>拍摄时间 <input name="PhotoDate" value="<%= D(row.PhotoDate) %>"></label>
<label>主办人 <input name="ZBRRealName" value="<%: row.ZBRRealName %>"></label>
<label>协办人 <input name="XBRRealName" value="<%: row.XBRRealName %>"></label>
<label>见证人 <input name="Witness" value="<%: row.Witness %>"></label>
<label>地点 <input name="Address" value="<%: row.Address %>"></label>
<label>照片 <input name="Photo" value="<%: row.Photo %>"> <input type="file" data-handle="upload_file_o" data-target="Photo"></label>
<label>备注 <input name="Bak" value="<%: row.Bak %>"></label>
<label>附件 <input name="Imgs" value="<%: string.Join(",", Imgs) %>"> <input type="file" data-handle="upload_file_o" data-target="Imgs"></label>
<button type="submit">保存</button>
</form>
<% } %>
</asp:Content>
