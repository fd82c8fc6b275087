<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Case.Case_Ajdczjbg" %>
<%@ Import Namespace="System.Linq" %>
<script runat="server">string D(DateTime d) { return d.Year <= 1900 ? "" : d.ToString(d.TimeOfDay.Ticks == 0 ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm"); }</script>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h2>案件调查终结报告</h2>
<p>案号：<%: info.DocNum %><%: info.Num %>　当事人：<%: info.RealName %>　案由：<%: info.CauseActionName %>　案件来源：<%: causefromlist.Where(c => c.ID == info.CauseFromID).Select(c => c.Name).FirstOrDefault() %>　发案：<%: D(info.AFDate) %> <%: info.AFAddress %>　承办人：<%: info.ZBRRealName %> <%: info.XBRRealNames %>　<%: config.ComName %></p>
<p>案由：<%: causeaction.Name %></p>
<p>附件：<% foreach (var img in Imgs) { %><a href="<%: img %>"><img src="<%: img %>" height="60" alt="<%: img %>"></a> <% } %><a href="UploadImg.aspx?CaseID=<%= info.ID %>&amp;Method=Case_Ajdczjbg">管理附件</a></p>
<form data-act="Save_CaseAjdczjbg" data-back="<%: Request.RawUrl %>">
<input type="hidden" name="ID" value="<%= entity.ID %>"><input type="hidden" name="CaseID" value="<%= info.ID %>">
<label>裁量等次 <input name="Grade" value="<%: info.Grade %>"></label>
<label>批注 <textarea name="Back"><%: entity.Back %></textarea></label>
<label>当事人基本情况 <textarea name="BasicInfo"><%: entity.BasicInfo %></textarea></label>
<label>开始时间 <input name="BeginDate" value="<%= D(entity.BeginDate) %>"></label>
<label>结束时间 <input name="EndDate" value="<%= D(entity.EndDate) %>"></label>
<label>基本案情 <textarea name="BasicCase"><%: entity.BasicCase == "" ? auto_str1 : entity.BasicCase %></textarea></label>
<label>调查认定 <textarea name="Find"><%: entity.Find == "" ? auto_str5 : entity.Find %></textarea></label>
<label>证据 <textarea name="Evidence"><%: entity.Evidence == "" ? auto_str2 : entity.Evidence %></textarea></label>
<label>违反规定 <textarea name="Violated"><%: entity.Violated == "" ? auto_str3 : entity.Violated %></textarea></label>
<label>法律依据 <textarea name="LegalBasis"><%: entity.LegalBasis == "" ? auto_str4 : entity.LegalBasis %></textarea></label>
<label>处罚 <textarea name="Penalty"><%: entity.Penalty %></textarea></label>
<label>参照 <textarea name="Refer"><%: entity.Refer %></textarea></label>
<label>处理意见 <textarea name="Deal"><%: entity.Deal %></textarea></label>
<label>罚款大写 <input name="Upper" value="<%: entity.Upper %>"></label>
<label>罚款金额 <input name="Lower" value="<%= entity.Lower %>"></label>
<label>文书日期 <input name="SaveDate" value="<%= D(entity.SaveDate) %>"></label>
<label>附件 <input name="Imgs" value="<%: string.Join(",", Imgs) %>"> <input type="file" data-handle="upload_file_o" data-target="Imgs"></label>
<button type="submit">保存</button>
</form>
</asp:Content>
