<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Case.ApprovalRequestPage" %>
<%@ Import Namespace="System.Linq" %>
<script runat="server">string D(DateTime d) { return d.Year <= 1900 ? "" : d.ToString(d.TimeOfDay.Ticks == 0 ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm"); }</script>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h2>先行登记保存证据审批表</h2>
<p>案号：<%: info.DocNum %><%: info.Num %>　当事人：<%: info.RealName %>　案由：<%: info.CauseActionName %>　发案：<%: D(info.AFDate) %> <%: info.AFAddress %>　承办人：<%: info.ZBRRealName %> <%: info.XBRRealNames %>　<%: config.ComName %></p>
<p>附件：<% foreach (var img in Imgs) { %><a href="<%: img %>"><img src="<%: img %>" height="60" alt="<%: img %>"></a> <% } %><a href="UploadImg.aspx?CaseID=<%= info.ID %>&amp;Method=Case_Xxdjbczjspb">管理附件</a></p>
<form data-act="Save_CaseXxdjbczjspb" data-back="<%: Request.RawUrl %>">
<input type="hidden" name="ID" value="<%= entity.ID %>"><input type="hidden" name="CaseID" value="<%= info.ID %>">
<label>批注 <textarea name="Back"><%: entity.Back %></textarea></label>
<label>保存地点 <input name="SaveAddress" value="<%: entity.SaveAddress %>"></label>
<label>开始时间 <input name="BeginDate" value="<%= D(entity.BeginDate) %>"></label>
<label>结束时间 <input name="EndDate" value="<%= D(entity.EndDate) %>"></label>
<label>保存理由 <textarea name="SaveReason"><%: entity.SaveReason %></textarea></label>
<label>法律依据 <textarea name="LegalBasis"><%: entity.LegalBasis %></textarea></label>
<fieldset><legend>审批意见</legend>
<label>承办人意见 <textarea name="CBRYJ"><%: entity.CBRYJ %></textarea></label>
<label>承办人日期 <input name="CBRYJ_Date" value="<%= D(entity.CBRYJ_Date) %>"></label>
<label>承办机构审查意见 <input name="CBJGSHYJ_IsAgree" value="<%: entity.CBJGSHYJ_IsAgree %>"></label>
<label>承办机构审查理由 <textarea name="CBJGSHYJ_Reason"><%: entity.CBJGSHYJ_Reason %></textarea></label>
<label>承办机构审查日期 <input name="CBJGSHYJ_Date" value="<%= D(entity.CBJGSHYJ_Date) %>"></label>
<label>分管领导审查意见 <input name="FGLDSHYJ_IsAgree" value="<%: entity.FGLDSHYJ_IsAgree %>"></label>
<label>分管领导审查日期 <input name="FGLDSHYJ_Date" value="<%= D(entity.FGLDSHYJ_Date) %>"></label>
<label>单位领导审查意见 <input name="DWLDSHYJ_IsAgree" value="<%: entity.DWLDSHYJ_IsAgree %>"></label>
<label>单位领导审查日期 <input name="DWLDSHYJ_Date" value="<%= D(entity.DWLDSHYJ_Date) %>"></label>
<label>法制机构审核意见 <input name="FZJGSHYJ_IsAgree" value="<%: entity.FZJGSHYJ_IsAgree %>"></label>
<label>法制机构审核理由 <textarea name="FZJGSHYJ_Reason"><%: entity.FZJGSHYJ_Reason %></textarea></label>
<label>法制机构审核日期 <input name="FZJGSHYJ_Date" value="<%= D(entity.FZJGSHYJ_Date) %>"></label>
<label>行政机关审批意见 <input name="XZJGSHYJ_IsAgree" value="<%: entity.XZJGSHYJ_IsAgree %>"></label>
<label>行政机关审批日期 <input name="XZJGSHYJ_Date" value="<%= D(entity.XZJGSHYJ_Date) %>"></label>
</fieldset>
<label>附件 <input name="Imgs" value="<%: string.Join(",", Imgs) %>"> <input type="file" data-handle="upload_file_o" data-target="Imgs"></label>
<button type="submit">保存</button>
<button type="button" data-call="Cancel_CaseXxdjbczjspb" data-args='{"ID":<%= entity.ID %>,"CaseID":<%= info.ID %>}'>撤销审批</button>
</form>
</asp:Content>
