<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Case.Case_Tztzs" %>
<%@ Import Namespace="System.Linq" %>
<script runat="server">string D(DateTime d) { return d.Year <= 1900 ? "" : d.ToString(d.TimeOfDay.Ticks == 0 ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm"); }</script>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h2>听证通知书</h2>
<p>案号：<%: info.DocNum %><%: info.Num %>　当事人：<%: info.RealName %>　案由：<%: info.CauseActionName %>　案件来源：<%: causefromlist.Where(c => c.ID == info.CauseFromID).Select(c => c.Name).FirstOrDefault() %>　发案：<%: D(info.AFDate) %> <%: info.AFAddress %>　承办人：<%: info.ZBRRealName %> <%: info.XBRRealNames %>　<%: config.ComName %></p>
<p>联系：<% foreach (var kv in (System.Collections.Generic.IDictionary<string, object>)contact) { %><%: kv.Value %> <% } %></p>
<p>附件：<% foreach (var img in Imgs) { %><a href="<%: img %>"><img src="<%: img %>" height="60" alt="<%: img %>"></a> <% } %><a href="UploadImg.aspx?CaseID=<%= info.ID %>&amp;Method=Case_Tztzs">管理附件</a></p>
<form data-act="Save_CaseTztzs" data-back="<%: Request.RawUrl %>">
<input type="hidden" name="ID" value="<%= entity.ID %>"><input type="hidden" name="CaseID" value="<%= info.ID %>">
<label>批注 <textarea name="Back"><%: entity.Back %></textarea></label>
<label>收到日期 <input name="TakeDate" value="<%= D(entity.TakeDate) %>"></label>
<label>案由 <input name="CauseAction" value="<%: entity.CauseAction %>"></label>
<label>举行时间 <input name="HoldDate" value="<%= D(entity.HoldDate) %>"></label>
<label>地点 <input name="Address" value="<%: entity.Address %>"></label>
<label>是否公开 <input name="Secret" value="<%: entity.Secret %>"></label>
<label>主持人 <input name="Anchor" value="<%: entity.Anchor %>"></label>
<label>听证员 <input name="Listener" value="<%: entity.Listener %>"></label>
<label>记录人 <input name="Recorder" value="<%: entity.Recorder %>"></label>
<label>翻译 <input name="Translater" value="<%: entity.Translater %>"></label>
<label>鉴定人 <input name="Identifier" value="<%: entity.Identifier %>"></label>
<label>检查人 <input name="Inspecter" value="<%: entity.Inspecter %>"></label>
<label>延期日期 <input name="DeferDate" value="<%= D(entity.DeferDate) %>"></label>
<label>文书日期 <input name="SaveDate" value="<%= D(entity.SaveDate) %>"></label>
<label>附件 <input name="Imgs" value="<%: string.Join(",", Imgs) %>"> <input type="file" data-handle="upload_file_o" data-target="Imgs"></label>
<button type="submit">保存</button>
</form>
</asp:Content>
