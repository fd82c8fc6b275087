<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Case.Case_Xxdjbccljds" %>
<%@ Import Namespace="System.Linq" %>
<script runat="server">string D(DateTime d) { return d.Year <= 1900 ? "" : d.ToString(d.TimeOfDay.Ticks == 0 ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm"); }</script>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h2>先行登记保存处理决定书</h2>
<p>案号：<%: info.DocNum %><%: info.Num %>　当事人：<%: info.RealName %>　案由：<%: info.CauseActionName %>　案件来源：<%: causefromlist.Where(c => c.ID == info.CauseFromID).Select(c => c.Name).FirstOrDefault() %>　发案：<%: D(info.AFDate) %> <%: info.AFAddress %>　承办人：<%: info.ZBRRealName %> <%: info.XBRRealNames %>　<%: config.ComName %></p>
<p>先行登记保存：<%: ApprovalRecord.SaveAddress %> <%: D(ApprovalRecord.BeginDate) %>至<%: D(ApprovalRecord.EndDate) %></p>
<p>附件：<% foreach (var img in Imgs) { %><a href="<%: img %>"><img src="<%: img %>" height="60" alt="<%: img %>"></a> <% } %><a href="UploadImg.aspx?CaseID=<%= info.ID %>&amp;Method=Case_Xxdjbccljds">管理附件</a></p>
<form data-act="Save_CaseXxdjbccljds" data-back="<%: Request.RawUrl %>">
<input type="hidden" name="ID" value="<%= entity.ID %>"><input type="hidden" name="CaseID" value="<%= info.ID %>">
<label>批注 <textarea name="Back"><%: entity.Back %></textarea></label>
<label>违反规定 <textarea name="WeiFan"><%: entity.WeiFan == "" ? auto_str1 : entity.WeiFan %></textarea></label>
<label>开始时间 <input name="BeginDate" value="<%= D(entity.BeginDate) %>"></label>
<label>结束时间 <input name="EndDate" value="<%= D(entity.EndDate) %>"></label>
<label>保存方式 <input name="SaveType" value="<%: entity.SaveType %>"></label>
<label>处理 <textarea name="Punish"><%: entity.Punish %></textarea></label>
<label>主办人日期 <input name="ZBRDate" value="<%= D(entity.ZBRDate) %>"></label>
<label>协办人日期 <input name="XBRDate" value="<%= D(entity.XBRDate) %>"></label>
<label>文书日期 <input name="SaveDate" value="<%= D(entity.SaveDate) %>"></label>
<label>附件 <input name="Imgs" value="<%: string.Join(",", Imgs) %>"> <input type="file" data-handle="upload_file_o" data-target="Imgs"></label>
<button type="submit">保存</button>
</form>
</asp:Content>
