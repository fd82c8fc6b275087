<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Case.EvidenceExtractionPage" %>
<%@ Import Namespace="System.Linq" %>
<script runat="server">string D(DateTime d) { return d.Year <= 1900 ? "" : d.ToString(d.TimeOfDay.Ticks == 0 ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm"); }</script>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h2>电子数据证据提取笔录</h2>
<p>案号：<%: info.DocNum %><%: info.Num %>　当事人：<%: info.RealName %>　案由：<%: info.CauseActionName %>　案件来源：<%: causefromlist.Where(c => c.ID == info.CauseFromID).Select(c => c.Name).FirstOrDefault() %>　发案：<%: D(info.AFDate) %> <%: info.AFAddress %>　承办人：<%: info.ZBRRealName %> <%: info.XBRRealNames %>　<%: config.ComName %></p>
<p>附件：<% foreach (var img in Imgs) { %><a href="<%: img %>"><img src="<%: img %>" height="60" alt="<%: img %>"></a> <% } %><a href="UploadImg.aspx?CaseID=<%= info.ID %>&amp;Method=Case_Dzsjzjtqbl">管理附件</a></p>
<form data-act="Save_CaseDzsjzjtqbl" data-back="<%: Request.RawUrl %>">
<input type="hidden" name="ID" value="<%= entity.ID %>"><input type="hidden" name="CaseID" value="<%= info.ID %>">
<label>批注 <textarea name="Back"><%: entity.Back %></textarea></label>
<label>开始时间 <input name="BeginDate" value="<%= D(entity.BeginDate) %>"></label>
<label>结束时间 <input name="EndDate" value="<%= D(entity.EndDate) %>"></label>
<label>地点 <input name="Address" value="<%: entity.Address %>"></label>
<label>提供人 <input name="ProvideName" value="<%: entity.ProvideName %>"></label>
<label>提供人情况 <input name="ProvideState" value="<%: entity.ProvideState %>"></label>
<label>提取过程 <textarea name="ProvideProcedure"><%: entity.ProvideProcedure %></textarea></label>
<label>提取内容 <textarea name="ProvideContext"><%: entity.ProvideContext %></textarea></label>
<label>核对情况 <input name="ProvideVerify" value="<%: entity.ProvideVerify %>"></label>
<label>附件 <input name="Imgs" value="<%: string.Join(",", Imgs) %>"> <input type="file" data-handle="upload_file_o" data-target="Imgs"></label>
<button type="submit">保存</button>
</form>
</asp:Content>
