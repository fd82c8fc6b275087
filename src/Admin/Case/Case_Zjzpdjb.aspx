<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Case.Case_Zjzpdjb" %>
<%@ Import Namespace="System.Linq" %>
<script runat="server">string D(DateTime d) { return d.Year <= 1900 ? "" : d.ToString(d.TimeOfDay.Ticks == 0 ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm"); }</script>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h2>证据照片读取笔录</h2>
<p>案号：<%: info.DocNum %><%: info.Num %>　当事人：<%: info.RealName %>　案由：<%: info.CauseActionName %>　发案：<%: D(info.AFDate) %> <%: info.AFAddress %>　承办人：<%: info.ZBRRealName %> <%: info.XBRRealNames %>　<%: config.ComName %></p>
<p>附件：<% foreach (var img in Imgs) { %><a href="<%: img %>"><img src="<%: img %>" height="60" alt="<%: img %>"></a> <% } %><a href="UploadImg.aspx?CaseID=<%= info.ID %>&amp;Method=Case_Zjzpdjb">管理附件</a></p>
<% foreach (var row in list.Where(x => x.ID > 0).Concat(new[] { new Model.CaseZjzpdjbInfo() })) { %>
<form data-act="Save_CaseZjzpdjb" data-back="<%: Request.RawUrl %>">
<input type="hidden" name="ID" value="<%= row.ID %>"><input type="hidden" name="CaseID" value="<%= info.ID %>">
<label>批注 <textarea name="Back"><%: row.Back %></textarea></label>
<label>采集时间 <input name="CollectDate" value="<%= D(row.CollectDate) %>"></label>
<label>采集地点 <input name="CollectAddress" value="<%: row.CollectAddress %>"></label>
<label>采集方式 <input name="CollectType" value="<%= row.CollectType %>"></label>
<label>其他方式 <input name="CollectTypeOther" value="<%: row.CollectTypeOther %>"></label>
<label>采集人 <input name="CollectRealName" value="<%: row.CollectRealName %>"></label>
<label>采集人身份 <input name="CollectIdentity" value="<%= row.CollectIdentity %>"></label>
<label>其他身份 <input name="CollectIdentityOther" value="<%: row.CollectIdentityOther %>"></label>
<label>序号 <input name="Arrange" value="<%= row.Arrange %>"></label>
<label>照片 <input name="Photo" value="<%: row.Photo %>"> <input type="file" data-handle="upload_file_o" data-target="Photo"></label>
<label>内容 <textarea name="Context"><%: row.Context %></textarea></label>
<label>备注 <input name="Bak" value="<%: row.Bak %>"></label>
<label>附件 <input name="Imgs" value="<%: string.Join(",", Imgs) %>"> <input type="file" data-handle="upload_file_o" data-target="Imgs"></label>
<button type="submit">保存</button>
</form>
<% } %>
</asp:Content>
