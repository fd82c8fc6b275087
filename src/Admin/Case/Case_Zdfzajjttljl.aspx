<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Case.Case_Zdfzajjttljl" %>
<%@ Import Namespace="System.Linq" %>
<script runat="server">string D(DateTime d) { return d.Year <= 1900 ? "" : d.ToString(d.TimeOfDay.Ticks == 0 ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm"); }</script>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h2>重大复杂案件集体讨论记录</h2>
<p>案号：<%: info.DocNum %><%: info.Num %>　当事人：<%: info.RealName %>　案由：<%: info.CauseActionName %>　案件来源：<%: causefromlist.Where(c => c.ID == info.CauseFromID).Select(c => c.Name).FirstOrDefault() %>　发案：<%: D(info.AFDate) %> <%: info.AFAddress %>　承办人：<%: info.ZBRRealName %> <%: info.XBRRealNames %>　<%: config.ComName %></p>
<p>附件：<% foreach (var img in Imgs) { %><a href="<%: img %>"><img src="<%: img %>" height="60" alt="<%: img %>"></a> <% } %><a href="UploadImg.aspx?CaseID=<%= info.ID %>&amp;Method=Case_Zdfzajjttljl">管理附件</a></p>
<form data-act="Save_CaseZdfzajjttljl" data-back="<%: Request.RawUrl %>">
<input type="hidden" name="ID" value="<%= entity.ID %>"><input type="hidden" name="CaseID" value="<%= info.ID %>">
<label>批注 <textarea name="Back"><%: entity.Back %></textarea></label>
<label>开始时间 <input name="BeginDate" value="<%= D(entity.BeginDate) %>"></label>
<label>结束时间 <input name="EndDate" value="<%= D(entity.EndDate) %>"></label>
<label>地点 <input name="Address" value="<%: entity.Address %>"></label>
<label>讨论事由 <textarea name="DiscussReason"><%: entity.DiscussReason %></textarea></label>
<label>主持人 <input name="Anchor" value="<%: entity.Anchor %>"></label>
<label>主持人职务 <input name="AnchorDuty" value="<%: entity.AnchorDuty %>"></label>
<label>记录人 <input name="Recorder" value="<%: entity.Recorder %>"></label>
<label>记录人职务 <input name="RecorderDuty" value="<%: entity.RecorderDuty %>"></label>
<label>出席人员及职务 <textarea name="JoinAndDuty"><%: entity.JoinAndDuty %></textarea></label>
<label>列席人员及职务 <textarea name="AttendAndDuty"><%: entity.AttendAndDuty %></textarea></label>
<label>基本案情 <textarea name="BasicCase"><%: string.Join("\n", BasicCaseLines) %></textarea></label>
<label>意见及理由 <textarea name="OpinionAndReason"><%: string.Join("\n", OpinionAndReasonLines) %></textarea></label>
<label>结论 <textarea name="Conclusion"><%: entity.Conclusion %></textarea></label>
<label>签名人 <input name="Signatory" value="<%: entity.Signatory %>"></label>
<label>文书日期 <input name="SaveDate" value="<%= D(entity.SaveDate) %>"></label>
<label>附件 <input name="Imgs" value="<%: string.Join(",", Imgs) %>"> <input type="file" data-handle="upload_file_o" data-target="Imgs"></label>
<button type="submit">保存</button>
</form>
</asp:Content>
