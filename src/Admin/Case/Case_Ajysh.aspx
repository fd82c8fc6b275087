<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Case.Case_Ajysh" %>
<%@ Import Namespace="System.Linq" %>
<script runat="server">string D(DateTime d) { return d.Year <= 1900 ? "" : d.ToString(d.TimeOfDay.Ticks == 0 ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm"); }</script>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h2>案件移送</h2>
<p>案号：<%: info.DocNum %><%: info.Num %>　当事人：<%: info.RealName %>　案由：<%: info.CauseActionName %>　案件来源：<%: causefromlist.Where(c => c.ID == info.CauseFromID).Select(c => c.Name).FirstOrDefault() %>　发案：<%: D(info.AFDate) %> <%: info.AFAddress %>　承办人：<%: info.ZBRRealName %> <%: info.XBRRealNames %>　<%: config.ComName %></p>
<p>联系：<% foreach (var kv in (System.Collections.Generic.IDictionary<string, object>)contact) { %><%: kv.Value %> <% } %></p>
<p>立案审批：<%: laspb.AJJYQK %></p>
<p>案由：<%: causeaction.Name %></p>
<p>附件：<% foreach (var img in Imgs) { %><a href="<%: img %>"><img src="<%: img %>" height="60" alt="<%: img %>"></a> <% } %><a href="UploadImg.aspx?CaseID=<%= info.ID %>&amp;Method=Case_Ajysh">管理附件</a></p>
<form data-act="Save_CaseAjysh" data-back="<%: Request.RawUrl %>">
<input type="hidden" name="ID" value="<%= entity.ID %>"><input type="hidden" name="CaseID" value="<%= info.ID %>">
<label>批注 <textarea name="Back"><%: entity.Back %></textarea></label>
<label>移送机关 <input name="MoveToName" value="<%: entity.MoveToName %>"></label>
<label>案由 <input name="CauseAction" value="<%: entity.CauseAction %>"></label>
<label>违法行为 <textarea name="IllegalAct"><%: entity.IllegalAct %></textarea></label>
<label>事由 <textarea name="Reason"><%: entity.Reason %></textarea></label>
<label>依据 <textarea name="Base"><%: entity.Base %></textarea></label>
<input type="hidden" name="Sheet" value="<%: entity.Sheet %>">
<table><tr><th>名称</th><th>数量</th><th>来源</th><th>备注</th></tr><% foreach (dynamic s in SheetList) { %><tr data-sheet><td><input value="<%: s.Name %>"></td><td><input value="<%: s.Count %>"></td><td><input value="<%: s.From %>"></td><td><input value="<%: s.Bak %>"></td></tr><% } %></table>
<script>document.currentScript.closest('form').addEventListener('input', function () { this.Sheet.value = [].map.call(this.querySelectorAll('[data-sheet]'), function (r) { return [].map.call(r.querySelectorAll('input'), function (i) { return i.value; }).join('@'); }).filter(function (r) { return r != '@@@'; }).join('&'); });</script>
<label>文书日期 <input name="SaveDate" value="<%= D(entity.SaveDate) %>"></label>
<label>附件 <input name="Imgs" value="<%: string.Join(",", Imgs) %>"> <input type="file" data-handle="upload_file_o" data-target="Imgs"></label>
<button type="submit">保存</button>
</form>
</asp:Content>
