<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Case.DemandNoticePage" %>
<%@ Import Namespace="System.Linq" %>
<script runat="server">string D(DateTime d) { return d.Year <= 1900 ? "" : d.ToString(d.TimeOfDay.Ticks == 0 ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm"); }</script>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h2>行政决定履行催告书</h2>
<p>案号：<%: info.DocNum %><%: info.Num %>　当事人：<%: info.RealName %>　案由：<%: info.CauseActionName %>　发案：<%: D(info.AFDate) %> <%: info.AFAddress %>　承办人：<%: info.ZBRRealName %> <%: info.XBRRealNames %>　<%: config.ComName %></p>
<p>处罚决定书日期：<%: D(PenaltyDecision.SaveDate) %></p>
<p>调查终结报告：罚款 <%: InvestigationReport.Lower.ToString("0.00") %> 元（<%: InvestigationReport.Upper %>）</p>
<p>附件：<% foreach (var img in Imgs) { %><a href="<%: img %>"><img src="<%: img %>" height="60" alt="<%: img %>"></a> <% } %><a href="UploadImg.aspx?CaseID=<%= info.ID %>&amp;Method=Case_Xzjdlxcgs">管理附件</a></p>
<% foreach (var row in list.Where(x => x.ID > 0).Concat(new[] { new Model.CaseXzjdlxcgsInfo() })) { %>
<form data-act="Save_CaseXzjdlxcgs" data-back="<%: Request.RawUrl %>">
<input type="hidden" name="ID" value="<%= row.ID %>"><input type="hidden" name="CaseID" value="<%= info.ID %>">
<label>批注 <textarea name="Back"><%: row.Back %></textarea></label>
<label>催告日期 <input name="CGDate" value="<%= D(row.CGDate) %>"></label>
<label>文号 <input name="DocNum" value="<%: row.DocNum %>"></label>
<label>内容 <textarea name="Context"><%: row.Context == "" ? auto_str1 : row.Context %></textarea></label>
<label>履行方式 <input name="ExeType" value="<%: row.ExeType %>"></label>
<label>文书日期 <input name="SaveDate" value="<%= D(row.SaveDate) %>"></label>
<label>附件 <input name="Imgs" value="<%: string.Join(",", Imgs) %>"> <input type="file" data-handle="upload_file_o" data-target="Imgs"></label>
<button type="submit">保存</button>
</form>
<% } %>
</asp:Content>
