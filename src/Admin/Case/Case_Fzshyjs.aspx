<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Case.Case_Fzshyjs" %>
<%@ Import Namespace="System.Linq" %>
<script runat="server">string D(DateTime d) { return d.Year <= 1900 ? "" : d.ToString(d.TimeOfDay.Ticks == 0 ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm"); }</script>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h2>法制审核意见</h2>
<p>案号：<%: info.DocNum %><%: info.Num %>　当事人：<%: info.RealName %>　案由：<%: info.CauseActionName %>　发案：<%: D(info.AFDate) %> <%: info.AFAddress %>　承办人：<%: info.ZBRRealName %> <%: info.XBRRealNames %>　<%: config.ComName %></p>
<p>办案单位：<%: info.DepartName %></p>
<p>附件：<% foreach (var img in Imgs) { %><a href="<%: img %>"><img src="<%: img %>" height="60" alt="<%: img %>"></a> <% } %><a href="UploadImg.aspx?CaseID=<%= info.ID %>&amp;Method=Case_Fzshyjs">管理附件</a></p>
<form data-act="Save_CaseFzshyjs" data-back="<%: Request.RawUrl %>">
<input type="hidden" name="ID" value="<%= entity.ID %>"><input type="hidden" name="CaseID" value="<%= info.ID %>">
<label>批注 <textarea name="Back"><%: entity.Back %></textarea></label>
<label>审核材料 <textarea name="CheckMaterial"><%: entity.CheckMaterial %></textarea></label>
<label>其他材料 <textarea name="OtherMaterial"><%: entity.OtherMaterial %></textarea></label>
<label>承办机构办理意见 <textarea name="CBJGBLYJ"><%: entity.CBJGBLYJ %></textarea></label>
<label>审核内容 <% for (int i = 1; i <= 11; i++) { %><input type="checkbox" name="AuditContext" value="<%= i %>"<%= ("," + entity.AuditContext + ",").Contains("," + i + ",") ? " checked" : "" %>><%= i %> <% } %></label>
<label>其他内容 <textarea name="OtherContext"><%: entity.OtherContext %></textarea></label>
<label>审核意见 <textarea name="SHYJ"><%: entity.SHYJ %></textarea></label>
<label>附件 <input name="Imgs" value="<%: string.Join(",", Imgs) %>"> <input type="file" data-handle="upload_file_o" data-target="Imgs"></label>
<button type="submit">保存</button>
</form>
</asp:Content>
