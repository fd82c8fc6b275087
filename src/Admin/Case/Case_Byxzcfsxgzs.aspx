<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Case.ByAdministrativePenaltyNoticePage" %>
<%@ Import Namespace="System.Linq" %>
<script runat="server">string D(DateTime d) { return d.Year <= 1900 ? "" : d.ToString(d.TimeOfDay.Ticks == 0 ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm"); }</script>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h2>不予行政处罚事先告知书</h2>
<p>案号：<%: info.DocNum %><%: info.Num %>　当事人：<%: info.RealName %>　案由：<%: info.CauseActionName %>　案件来源：<%: causefromlist.Where(c => c.ID == info.CauseFromID).Select(c => c.Name).FirstOrDefault() %>　发案：<%: D(info.AFDate) %> <%: info.AFAddress %>　承办人：<%: info.ZBRRealName %> <%: info.XBRRealNames %>　<%: config.ComName %></p>
<p>联系：<% foreach (var kv in (System.Collections.Generic.IDictionary<string, object>)contact) { %><%: kv.Value %> <% } %></p>
<p>案由：<%: causeaction.Name %></p>
<p>附件：<% foreach (var img in Imgs) { %><a href="<%: img %>"><img src="<%: img %>" height="60" alt="<%: img %>"></a> <% } %><a href="UploadImg.aspx?CaseID=<%= info.ID %>&amp;Method=Case_Byxzcfsxgzs">管理附件</a></p>
<form data-act="Save_CaseByxzcfsxgzs" data-back="<%: Request.RawUrl %>">
<input type="hidden" name="ID" value="<%= entity.ID %>"><input type="hidden" name="CaseID" value="<%= info.ID %>">
<label>批注 <textarea name="Back"><%: entity.Back %></textarea></label>
<label>调查日期 <input name="InquirerDate" value="<%= D(entity.InquirerDate) %>"></label>
<label>案由 <input name="CauseAction" value="<%: entity.CauseAction %>"></label>
<label>事实 <textarea name="Fact"><%: entity.Fact %></textarea></label>
<label>违反规定 <textarea name="Violated"><%: entity.Violated == "" ? auto_str1 : entity.Violated %></textarea></label>
<label>证据内容 <textarea name="EvidenceContext"><%: entity.EvidenceContext %></textarea></label>
<label>依据条款 <input name="WhichOne" value="<%: entity.WhichOne %>"></label>
<label>法律依据 <textarea name="LegalBasis"><%: entity.LegalBasis == "" ? auto_str2 : entity.LegalBasis %></textarea></label>
<label>地点 <input name="Address" value="<%: entity.Address %>"></label>
<label>文书日期 <input name="SaveDate" value="<%= D(entity.SaveDate) %>"></label>
<label>附件 <input name="Imgs" value="<%: string.Join(",", Imgs) %>"> <input type="file" data-handle="upload_file_o" data-target="Imgs"></label>
<button type="submit">保存</button>
</form>
</asp:Content>
