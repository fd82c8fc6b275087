<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Case.Case_Xzdch" %>
<%@ Import Namespace="System.Linq" %>
<script runat="server">string D(DateTime d) { return d.Year <= 1900 ? "" : d.ToString(d.TimeOfDay.Ticks == 0 ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm"); }</script>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h2>协助调查函</h2>
<p>案号：<%: info.DocNum %><%: info.Num %>　当事人：<%: info.RealName %>　案由：<%: info.CauseActionName %>　发案：<%: D(info.AFDate) %> <%: info.AFAddress %>　承办人：<%: info.ZBRRealName %> <%: info.XBRRealNames %>　<%: config.ComName %></p>
<p>联系：<% foreach (var kv in (System.Collections.Generic.IDictionary<string, object>)contact) { %><%: kv.Value %> <% } %></p>
<p>附件：<% foreach (var img in Imgs) { %><a href="<%: img %>"><img src="<%: img %>" height="60" alt="<%: img %>"></a> <% } %><a href="UploadImg.aspx?CaseID=<%= info.ID %>&amp;Method=Case_Xzdch">管理附件</a></p>
<form data-act="Save_CaseXzdch" data-back="<%: Request.RawUrl %>">
<input type="hidden" name="ID" value="<%= entity.ID %>"><input type="hidden" name="CaseID" value="<%= info.ID %>">
<label>批注 <textarea name="Back"><%: entity.Back %></textarea></label>
<label>依据 <textarea name="Base"><%: entity.Base %></textarea></label>
<label>期限（日） <input name="Days" value="<%: entity.Days %>"></label>
<input type="hidden" name="Sheet" value="<%: entity.Sheet %>">
<label>清单 <% foreach (var s in SheetList.Concat(new[] { "" })) { %><input data-sheet value="<%: s %>"> <% } %></label>
<script>document.currentScript.closest('form').addEventListener('input', function () { this.Sheet.value = [].map.call(this.querySelectorAll('[data-sheet]'), function (i) { return i.value; }).filter(Boolean).join('&'); });</script>
<label>文书日期 <input name="SaveDate" value="<%= D(entity.SaveDate) %>"></label>
<label>附件 <input name="Imgs" value="<%: string.Join(",", Imgs) %>"> <input type="file" data-handle="upload_file_o" data-target="Imgs"></label>
<button type="submit">保存</button>
</form>
</asp:Content>
