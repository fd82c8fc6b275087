<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Case.Case_Jcfkspb" %>
<%@ Import Namespace="System.Linq" %>
<script runat="server">string D(DateTime d) { return d.Year <= 1900 ? "" : d.ToString(d.TimeOfDay.Ticks == 0 ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm"); }</script>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h2>加处罚款审批表</h2>
<p>案号：<%: info.DocNum %><%: info.Num %>　当事人：<%: info.RealName %>　案由：<%: info.CauseActionName %>　案件来源：<%: causefromlist.Where(c => c.ID == info.CauseFromID).Select(c => c.Name).FirstOrDefault() %>　发案：<%: D(info.AFDate) %> <%: info.AFAddress %>　承办人：<%: info.ZBRRealName %> <%: info.XBRRealNames %>　<%: config.ComName %></p>
<p>违法次数：<%= number %></p>
<p>送达文号：<%: entity.DocNumSend %></p>
<p>附件：<% foreach (var img in Imgs) { %><a href="<%: img %>"><img src="<%: img %>" height="60" alt="<%: img %>"></a> <% } %><a href="UploadImg.aspx?CaseID=<%= info.ID %>&amp;Method=Case_Jcfkspb">管理附件</a></p>
<% foreach (var row in list.Where(x => x.ID > 0).Concat(new[] { new Model.CaseJcfkspbInfo() })) { %>
<form data-act="Save_CaseJcfkspb" data-back="<%: Request.RawUrl %>">
<input type="hidden" name="ID" value="<%= row.ID %>"><input type="hidden" name="CaseID" value="<%= info.ID %>">
<label>批注 <textarea name="Back"><%: row.Back %></textarea></label>
<label>事实 <textarea name="Fact"><%: row.Fact == "" ? auto_str1 : row.Fact %></textarea></label>
<label>送达文号 <input name="DocNumSend" value="<%: row.DocNumSend %>"></label>
<fieldset><legend>审批意见</legend>
<label>承办人意见 <textarea name="CBRYJ"><%: row.CBRYJ %></textarea></label>
<label>承办人日期 <input name="CBRYJ_Date" value="<%= D(row.CBRYJ_Date) %>"></label>
<label>承办机构审查意见 <input name="CBJGSHYJ_IsAgree" value="<%: row.CBJGSHYJ_IsAgree %>"></label>
<label>承办机构审查日期 <input name="CBJGSHYJ_Date" value="<%= D(row.CBJGSHYJ_Date) %>"></label>
<label>分管领导审查意见 <input name="FGLDSHYJ_IsAgree" value="<%: row.FGLDSHYJ_IsAgree %>"></label>
<label>分管领导审查日期 <input name="FGLDSHYJ_Date" value="<%= D(row.FGLDSHYJ_Date) %>"></label>
<label>单位领导审查意见 <input name="DWLDSHYJ_IsAgree" value="<%: row.DWLDSHYJ_IsAgree %>"></label>
<label>单位领导审查日期 <input name="DWLDSHYJ_Date" value="<%= D(row.DWLDSHYJ_Date) %>"></label>
<label>法制机构审核意见 <input name="FZJGSHYJ_IsAgree" value="<%: row.FZJGSHYJ_IsAgree %>"></label>
<label>法制机构审核日期 <input name="FZJGSHYJ_Date" value="<%= D(row.FZJGSHYJ_Date) %>"></label>
<label>行政机关审批意见 <input name="XZJGSHYJ_IsAgree" value="<%: row.XZJGSHYJ_IsAgree %>"></label>
<label>行政机关审批日期 <input name="XZJGSHYJ_Date" value="<%= D(row.XZJGSHYJ_Date) %>"></label>
</fieldset>
<label>附件 <input name="Imgs" value="<%: string.Join(",", Imgs) %>"> <input type="file" data-handle="upload_file_o" data-target="Imgs"></label>
<button type="submit">保存</button>
<% if (row.ID > 0) { %><button type="button" data-call="Cancel_CaseJcfkspb" data-args='{"ID":<%= row.ID %>,"CaseID":<%= info.ID %>}'>撤销审批</button><% } %>
</form>
<% } %>
</asp:Content>
