<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Case.RectificationProgressPage" %>
<%@ Import Namespace="System.Linq" %>
<script runat="server">string D(DateTime d) { return d.Year <= 1900 ? "" : d.ToString(d.TimeOfDay.Ticks == 0 ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm"); }</script>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h2>工作情况复查记录</h2>
<p>案号：<%: info.DocNum %><%: info.Num %>　当事人：<%: info.RealName %>　案由：<%: info.CauseActionName %>　发案：<%: D(info.AFDate) %> <%: info.AFAddress %>　承办人：<%: info.ZBRRealName %> <%: info.XBRRealNames %>　<%: config.ComName %></p>
<p>附件：<% foreach (var img in Imgs) { %><a href="<%: img %>"><img src="<%: img %>" height="60" alt="<%: img %>"></a> <% } %><a href="UploadImg.aspx?CaseID=<%= info.ID %>&amp;Method=Case_Zlgzqkfcjl">管理附件</a></p>
<% foreach (var row in list.Where(x => x.ID > 0).Concat(new[] { new Model.CaseZlgzqkfcjlInfo() })) { %>
<form data-act="Save_CaseZlgzqkfcjl" data-back="<%: Request.RawUrl %>">
<input type="hidden" name="ID" value="<%= row.ID %>"><input type="hidden" name="CaseID" value="<%= info.ID %>">
<label>批注 <textarea name="Back"><%: row.Back %></textarea></label>
<label>复查时间 <input name="RecheckDate" value="<%= D(row.RecheckDate) %>"></label>
<label>复查地点 <input name="RecheckAddress" value="<%: row.RecheckAddress %>"></label>
<label>复查情况 <textarea name="RecheckContext"><%: row.RecheckContext %></textarea></label>
<label>照片 <input name="Photo" value="<%: row.Photo %>"> <input type="file" data-handle="upload_file_o" data-target="Photo"></label>
<label>姓名 <input name="RealName" value="<%: row.RealName %>"></label>
<label>见证人 <input name="Witness" value="<%: row.Witness %>"></label>
<label>备注 <input name="Bak" value="<%: row.Bak %>"></label>
<label>附件 <input name="Imgs" value="<%: string.Join(",", Imgs) %>"> <input type="file" data-handle="upload_file_o" data-target="Imgs"></label>
<button type="submit">保存</button>
</form>
<% } %>
</asp:Content>
