<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Case.Case_Qzzxsqs" %>
<%@ Import Namespace="System.Linq" %>
<script runat="server">string D(DateTime d) { return d.Year <= 1900 ? "" : d.ToString(d.TimeOfDay.Ticks == 0 ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm"); }</script>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h2>强制执行申请书</h2>
<p>案号：<%: info.DocNum %><%: info.Num %>　当事人：<%: info.RealName %>　案由：<%: info.CauseActionName %>　案件来源：<%: causefromlist.Where(c => c.ID == info.CauseFromID).Select(c => c.Name).FirstOrDefault() %>　发案：<%: D(info.AFDate) %> <%: info.AFAddress %>　承办人：<%: info.ZBRRealName %> <%: info.XBRRealNames %>　<%: config.ComName %></p>
<p>案由：<%: causeaction.Name %></p>
<p>处罚决定书：<%: auto_str2 %></p>
<p>附件：<% foreach (var img in Imgs) { %><a href="<%: img %>"><img src="<%: img %>" height="60" alt="<%: img %>"></a> <% } %><a href="UploadImg.aspx?CaseID=<%= info.ID %>&amp;Method=Case_Qzzxsqs">管理附件</a></p>
<form data-act="Save_CaseQzzxsqs" data-back="<%: Request.RawUrl %>">
<input type="hidden" name="ID" value="<%= entity.ID %>"><input type="hidden" name="CaseID" value="<%= info.ID %>">
<label>申请日期 <input name="T63" value="<%: entity.T63 %>"></label>
<label>批注 <textarea name="Back"><%: entity.Back %></textarea></label>
<label>申请人 <input name="ApplyName" value="<%: entity.ApplyName %>"></label>
<label>申请人地址 <input name="ApplyAddress" value="<%: entity.ApplyAddress %>"></label>
<label>申请人法定代表人 <input name="ApplyLegalName" value="<%: entity.ApplyLegalName %>"></label>
<label>申请人职务 <input name="ApplyDuty" value="<%: entity.ApplyDuty %>"></label>
<label>申请人电话 <input name="ApplyPhone" value="<%: entity.ApplyPhone %>"></label>
<label>委托代理人1 <input name="AgentName1" value="<%: entity.AgentName1 %>"></label>
<label>委托代理人1单位 <input name="AgentUnit1" value="<%: entity.AgentUnit1 %>"></label>
<label>委托代理人1职务 <input name="AgentDuty1" value="<%: entity.AgentDuty1 %>"></label>
<label>委托代理人2 <input name="AgentName2" value="<%: entity.AgentName2 %>"></label>
<label>委托代理人2单位 <input name="AgentUnit2" value="<%: entity.AgentUnit2 %>"></label>
<label>委托代理人2职务 <input name="AgentDuty2" value="<%: entity.AgentDuty2 %>"></label>
<label>民族 <input name="Nation" value="<%: entity.Nation %>"></label>
<label>职业 <input name="WorkType" value="<%: entity.WorkType %>"></label>
<label>法定代表人 <input name="LegalName" value="<%: entity.LegalName %>"></label>
<label>法定代表人职务 <input name="LegalDuty" value="<%: entity.LegalDuty %>"></label>
<label>送达文书号 <input name="SendBookNum" value="<%: entity.SendBookNum %>"></label>
<label>送达日期 <input name="SendDate" value="<%= D(entity.SendDate) %>"></label>
<label>收到日期 <input name="TakeDate" value="<%= D(entity.TakeDate) %>"></label>
<label>制作日期 <input name="MakeDate" value="<%= D(entity.MakeDate) %>"></label>
<label>类型 <input name="Type" value="<%: entity.Type %>"></label>
<label>申请事项一 <input name="Project1" value="<%: entity.Project1 %>"></label>
<label>申请事项二 <input name="Project2" value="<%: entity.Project2 %>"></label>
<label>法院 <input name="CourtName" value="<%: entity.CourtName %>"></label>
<label>签名 <input name="SignName" value="<%: entity.SignName %>"></label>
<label>文书日期 <input name="SaveDate" value="<%= D(entity.SaveDate) %>"></label>
<label>附件 <input name="Imgs" value="<%: string.Join(",", Imgs) %>"> <input type="file" data-handle="upload_file_o" data-target="Imgs"></label>
<button type="submit">保存</button>
</form>
</asp:Content>
