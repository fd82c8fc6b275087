<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Case.RemedyNoticePage" %>
<%@ Import Namespace="System.Linq" %>
<script runat="server">string D(DateTime d) { return d.Year <= 1900 ? "" : d.ToString(d.TimeOfDay.Ticks == 0 ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm"); }</script>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h2>准予延期（分期）缴纳罚款通知书</h2>
<p>案号：<%: info.DocNum %><%: info.Num %>　当事人：<%: info.RealName %>　案由：<%: info.CauseActionName %>　发案：<%: D(info.AFDate) %> <%: info.AFAddress %>　承办人：<%: info.ZBRRealName %> <%: info.XBRRealNames %>　<%: config.ComName %></p>
<p>联系：<% foreach (var kv in (System.Collections.Generic.IDictionary<string, object>)contact) { %><%: kv.Value %> <% } %></p>
<p>处罚决定书日期：<%: D(PenaltyDecision.SaveDate) %></p>
<p>调查终结报告：罚款 <%: InvestigationReport.Lower.ToString("0.00") %> 元（<%: InvestigationReport.Upper %>）</p>
<p>附件：<% foreach (var img in Imgs) { %><a href="<%: img %>"><img src="<%: img %>" height="60" alt="<%: img %>"></a> <% } %><a href="UploadImg.aspx?CaseID=<%= info.ID %>&amp;Method=Case_Zyfqjntzs">管理附件</a></p>
<form data-act="Save_CaseZyfqjntzs" data-back="<%: Request.RawUrl %>">
<input type="hidden" name="ID" value="<%= entity.ID %>"><input type="hidden" name="CaseID" value="<%= info.ID %>">
<label>批注 <textarea name="Back"><%: entity.Back %></textarea></label>
<label>送达日期 <input name="SendDate" value="<%= D(entity.SendDate) %>"></label>
<label>罚款金额 <input name="PunishMoney" value="<%: entity.PunishMoney %>"></label>
<label>缴纳方式 <input name="PayType" value="<%= entity.PayType %>"></label>
<label>延期至 <input name="ExtendDate" value="<%= D(entity.ExtendDate) %>"></label>
<label>第一期 <input name="Period1" value="<%= entity.Period1 %>"></label>
<label>第一期日期 <input name="Period1Date" value="<%= D(entity.Period1Date) %>"></label>
<label>第一期金额 <input name="Period1Money" value="<%: entity.Period1Money %>"></label>
<label>第二期 <input name="Period2" value="<%= entity.Period2 %>"></label>
<label>第二期日期 <input name="Period2Date" value="<%= D(entity.Period2Date) %>"></label>
<label>第二期金额 <input name="Period2Money" value="<%: entity.Period2Money %>"></label>
<label>文书日期 <input name="SaveDate" value="<%= D(entity.SaveDate) %>"></label>
<label>附件 <input name="Imgs" value="<%: string.Join(",", Imgs) %>"> <input type="file" data-handle="upload_file_o" data-target="Imgs"></label>
<button type="submit">保存</button>
</form>
</asp:Content>
