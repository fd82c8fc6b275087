<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Case.ReminderNoticePage2" %>
<%@ Import Namespace="System.Linq" %>
<script runat="server">string D(DateTime d) { return d.Year <= 1900 ? "" : d.ToString(d.TimeOfDay.Ticks == 0 ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm"); }</script>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h2>行政决定履行催告书</h2>
<p>案号：<%: info.DocNum %><%: info.Num %>　当事人：<%: info.RealName %>　案由：<%: info.CauseActionName %>　案件来源：<%: causefromlist.Where(c => c.ID == info.CauseFromID).Select(c => c.Name).FirstOrDefault() %>　发案：<%: D(info.AFDate) %> <%: info.AFAddress %>　承办人：<%: info.ZBRRealName %> <%: info.XBRRealNames %>　<%: config.ComName %></p>
<form data-act="Save_CaseXzjdlxcgs" data-back="<%: Request.RawUrl %>">
<input type="hidden" name="ID" value="0"><input type="hidden" name="CaseID" value="<%= info.ID %>">
<label>批注 <textarea name="Back"></textarea></label>
<label>催告日期 <input name="CGDate" value=""></label>
<label>文号 <input name="DocNum" value=""></label>
<label>内容 <textarea name="Context"><%: auto_str1 %></textarea></label>
<label>履行方式 <input name="ExeType" value=""></label>
<label>文书日期 <input name="SaveDate" value=""></label>
<button type="submit">保存</button>
</form>
</asp:Content>
