<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Case.Case_Cssbtzfhyjs" %>
<%@ Import Namespace="System.Linq" %>
<script runat="server">string D(DateTime d) { return d.Year <= 1900 ? "" : d.ToString(d.TimeOfDay.Ticks == 0 ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm"); }</script>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h2>查封扣押（或延期、解除查封扣押）审批表</h2>
<p>案号：<%: info.DocNum %><%: info.Num %>　当事人：<%: info.RealName %>　案由：<%: info.CauseActionName %>　案件来源：<%: causefromlist.Where(c => c.ID == info.CauseFromID).Select(c => c.Name).FirstOrDefault() %>　发案：<%: D(info.AFDate) %> <%: info.AFAddress %>　承办人：<%: info.ZBRRealName %> <%: info.XBRRealNames %>　承办机构：<%: BLL.BusinessHelper.MyAdmin.DepartName %>　<%: config.ComName %></p>
<p>附件：<% foreach (var img in Imgs) { %><a href="<%: img %>"><img src="<%: img %>" height="60" alt="<%: img %>"></a> <% } %><a href="UploadImg.aspx?CaseID=<%= info.ID %>&amp;Method=Case_Cssbtzfhyjs">管理附件</a></p>
<form data-act="Save_CaseCssbtzfhyjs" data-back="<%: Request.RawUrl %>">
<input type="hidden" name="ID" value="<%= entity.ID %>"><input type="hidden" name="CaseID" value="<%= info.ID %>">
<label>批注 <textarea name="Back"><%: entity.Back %></textarea></label>
<label>类型 <input name="Type" value="<%: entity.Type %>"></label>
<label>原意见 <textarea name="OriOpinion"><%: entity.OriOpinion %></textarea></label>
<label>事实 <textarea name="Fact"><%: entity.Fact %></textarea></label>
<label>是否需要变更 <textarea name="NeedChange"><%: entity.NeedChange %></textarea></label>
<label>解除财物 <textarea name="UndoProp"><%: entity.UndoProp %></textarea></label>
<label>处理意见 <textarea name="HandleOpition"><%: entity.HandleOpition %></textarea></label>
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
</form>
</asp:Content>
