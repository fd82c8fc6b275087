<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Case.Case_Xzcfjds" %>
<%@ Import Namespace="System.Linq" %>
<script runat="server">string D(DateTime d) { return d.Year <= 1900 ? "" : d.ToString(d.TimeOfDay.Ticks == 0 ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm"); }</script>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h2>行政处罚决定书</h2>
<p>案号：<%: info.DocNum %><%: info.Num %>　当事人：<%: info.RealName %>　案由：<%: info.CauseActionName %>　发案：<%: D(info.AFDate) %> <%: info.AFAddress %>　承办人：<%: info.ZBRRealName %> <%: info.XBRRealNames %>　<%: config.ComName %></p>
<p>案由：<%: causeaction.Name %></p>
<p>事先告知书：<%: PriorNotice.Deal %></p>
<p>调查终结报告：罚款 <%: InvestigationReport.Lower.ToString("0.00") %> 元（<%: InvestigationReport.Upper %>）</p>
<ol><% foreach (var ev in Evidences) { %><li><%: ev %></li><% } %></ol>
<p>附件：<% foreach (var img in Imgs) { %><a href="<%: img %>"><img src="<%: img %>" height="60" alt="<%: img %>"></a> <% } %><a href="UploadImg.aspx?CaseID=<%= info.ID %>&amp;Method=Case_Xzcfjds">管理附件</a></p>
<form data-act="Save_CaseXzcfjds" data-back="<%: Request.RawUrl %>">
<input type="hidden" name="ID" value="<%= entity.ID %>"><input type="hidden" name="CaseID" value="<%= info.ID %>">
<label>批注 <textarea name="Back"><%: entity.Back %></textarea></label>
<label>基本案情 <textarea name="BasicCase"><%: entity.BasicCase %></textarea></label>
<label>法律依据 <textarea name="LegalBasis"><%: entity.LegalBasis %></textarea></label>
<label>规定 <textarea name="Regular"><%: entity.Regular %></textarea></label>
<label>违法行为 <textarea name="Action"><%: entity.Action %></textarea></label>
<label>证据 <textarea name="Evidence"><%: entity.Evidence %></textarea></label>
<label>违反规定 <textarea name="Violate"><%: entity.Violate %></textarea></label>
<label>依据 <textarea name="Base"><%: entity.Base %></textarea></label>
<label>违法行为 <textarea name="IllegalAct"><%: entity.IllegalAct %></textarea></label>
<label>裁量标准 <textarea name="Standard"><%: entity.Standard %></textarea></label>
<label>处罚 <textarea name="Penalty"><%: entity.Penalty %></textarea></label>
<label>处理意见 <textarea name="Deal"><%: entity.Deal %></textarea></label>
<label>案由 <input name="CauseAction" value="<%: entity.CauseAction %>"></label>
<label>罚款金额 <input name="Lower" value="<%= entity.Lower %>"></label>
<label>类型 <input name="Type" value="<%: entity.Type %>"></label>
<label>鉴于 <textarea name="Whereas"><%: entity.Whereas %></textarea></label>
<label>收到日期 <input name="TakeDate" value="<%= D(entity.TakeDate) %>"></label>
<label>陈述申辩 <textarea name="Argue"><%: entity.Argue %></textarea></label>
<label>考虑 <textarea name="Consider"><%: entity.Consider %></textarea></label>
<label>意见 <textarea name="Opinion"><%: entity.Opinion %></textarea></label>
<label>认定 <textarea name="Believe"><%: entity.Believe %></textarea></label>
<label>文书日期 <input name="SaveDate" value="<%= D(entity.SaveDate) %>"></label>
<label>附件 <input name="Imgs" value="<%: string.Join(",", Imgs) %>"> <input type="file" data-handle="upload_file_o" data-target="Imgs"></label>
<button type="submit">保存</button>
</form>
</asp:Content>
