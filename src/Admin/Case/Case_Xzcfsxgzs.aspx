<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Case.PenaltyPriorNoticePage" %>
<%@ Import Namespace="System.Linq" %>
<script runat="server">string D(DateTime d) { return d.Year <= 1900 ? "" : d.ToString(d.TimeOfDay.Ticks == 0 ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm"); }</script>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h2>行政处罚事先告知书</h2>
<p>案号：<%: info.DocNum %><%: info.Num %>　当事人：<%: info.RealName %>　案由：<%: info.CauseActionName %>　发案：<%: D(info.AFDate) %> <%: info.AFAddress %>　承办人：<%: info.ZBRRealName %> <%: info.XBRRealNames %>　<%: config.ComName %></p>
<p>联系：<% foreach (var kv in (System.Collections.Generic.IDictionary<string, object>)contact) { %><%: kv.Value %> <% } %></p>
<p>案由：<%: causeaction.Name %></p>
<p>立案审批：<%: laspb.AJJYQK %></p>
<p>告知审批：<%: PriorNoticeApproval.Type %></p>
<p>调查终结报告：罚款 <%: InvestigationReport.Lower.ToString("0.00") %> 元（<%: InvestigationReport.Upper %>）</p>
<p>附件：<% foreach (var img in Imgs) { %><a href="<%: img %>"><img src="<%: img %>" height="60" alt="<%: img %>"></a> <% } %><a href="UploadImg.aspx?CaseID=<%= info.ID %>&amp;Method=Case_Xzcfsxgzs">管理附件</a></p>
<form data-act="Save_CaseXzcfsxgzs" data-back="<%: Request.RawUrl %>">
<input type="hidden" name="ID" value="<%= entity.ID %>"><input type="hidden" name="CaseID" value="<%= info.ID %>">
<label>批注 <textarea name="Back"><%: entity.Back %></textarea></label>
<label>基本案情 <textarea name="BasicCase"><%: entity.BasicCase == "" ? auto_str1 : entity.BasicCase %></textarea></label>
<label>违法行为 <textarea name="Action"><%: entity.Action %></textarea></label>
<label>违反规定 <textarea name="Violate"><%: entity.Violate %></textarea></label>
<label>证据 <textarea name="Evidence"><%: auto_str2 %></textarea></label>
<label>依据 <textarea name="Base"><%: entity.Base %></textarea></label>
<label>违法行为 <textarea name="IllegalAct"><%: entity.IllegalAct %></textarea></label>
<label>裁量标准 <textarea name="Standard"><%: entity.Standard %></textarea></label>
<label>处理意见 <textarea name="Deal"><%: entity.Deal %></textarea></label>
<label>罚款金额 <input name="Lower" value="<%= entity.Lower %>"></label>
<label>类型 <input name="Type" value="<%: entity.Type %>"></label>
<label>文书日期 <input name="SaveDate" value="<%= D(entity.SaveDate) %>"></label>
<label>附件 <input name="Imgs" value="<%: string.Join(",", Imgs) %>"> <input type="file" data-handle="upload_file_o" data-target="Imgs"></label>
<button type="submit">保存</button>
</form>
</asp:Content>
