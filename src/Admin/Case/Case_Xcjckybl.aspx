<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Case.Case_Xcjckybl" %>
<%@ Import Namespace="System.Linq" %>
<script runat="server">string D(DateTime d) { return d.Year <= 1900 ? "" : d.ToString(d.TimeOfDay.Ticks == 0 ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm"); }</script>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h2>现场检查（勘验）笔录</h2>
<p>案号：<%: info.DocNum %><%: info.Num %>　当事人：<%: info.RealName %>　案由：<%: info.CauseActionName %>　案件来源：<%: causefromlist.Where(c => c.ID == info.CauseFromID).Select(c => c.Name).FirstOrDefault() %>　发案：<%: D(info.AFDate) %> <%: info.AFAddress %>　承办人：<%: info.ZBRRealName %> <%: info.XBRRealNames %>　<%: config.ComName %></p>
<p>附件：<% foreach (var img in Imgs) { %><a href="<%: img %>"><img src="<%: img %>" height="60" alt="<%: img %>"></a> <% } %><a href="UploadImg.aspx?CaseID=<%= info.ID %>&amp;Method=Case_Xcjckybl">管理附件</a></p>
<form data-act="Save_CaseXcjckybl" data-back="<%: Request.RawUrl %>">
<input type="hidden" name="ID" value="<%= entity.ID %>"><input type="hidden" name="CaseID" value="<%= info.ID %>">
<label>批注 <textarea name="Back"><%: entity.Back %></textarea></label>
<label>开始时间 <input name="BeginDate" value="<%= D(entity.BeginDate) %>"></label>
<label>结束时间 <input name="EndDate" value="<%= D(entity.EndDate) %>"></label>
<label>地点 <input name="Address" value="<%: entity.Address %>"></label>
<label>记录人 <input name="RecordName" value="<%: entity.RecordName %>"></label>
<label>负责人 <input name="HeaderName" value="<%: entity.HeaderName %>"></label>
<label>见证人 <input name="EvidenceName" value="<%: entity.EvidenceName %>"></label>
<label>见证人单位 <input name="EvidenceWorkUnit" value="<%: entity.EvidenceWorkUnit %>"></label>
<label>见证人证件类型 <input name="EvidenceCardType" value="<%: entity.EvidenceCardType %>"></label>
<label>见证人证件号 <input name="EvidenceIDCard" value="<%: entity.EvidenceIDCard %>"></label>
<label>见证人地址 <input name="EvidenceAddress" value="<%: entity.EvidenceAddress %>"></label>
<label>见证人电话 <input name="EvidenceMobile" value="<%: entity.EvidenceMobile %>"></label>
<label>申请类型 <input name="ApplyType" value="<%= entity.ApplyType %>"></label>
<label>申请理由 <textarea name="ApplyReason"><%: entity.ApplyReason %></textarea></label>
<label>检查情况 <textarea name="CheckContext"><%: entity.CheckContext %></textarea></label>
<label>签名1 <input name="SignName1" value="<%: entity.SignName1 %>"></label>
<label>签名日期1 <input name="SignDate1" value="<%= D(entity.SignDate1) %>"></label>
<label>签名2 <input name="SignName2" value="<%: entity.SignName2 %>"></label>
<label>签名日期2 <input name="SignDate2" value="<%= D(entity.SignDate2) %>"></label>
<label>签名3 <input name="SignName3" value="<%: entity.SignName3 %>"></label>
<label>签名日期3 <input name="SignDate3" value="<%= D(entity.SignDate3) %>"></label>
<label>签名4 <input name="SignName4" value="<%: entity.SignName4 %>"></label>
<label>签名日期4 <input name="SignDate4" value="<%= D(entity.SignDate4) %>"></label>
<label>附件 <input name="Imgs" value="<%: string.Join(",", Imgs) %>"> <input type="file" data-handle="upload_file_o" data-target="Imgs"></label>
<button type="submit">保存</button>
</form>
</asp:Content>
