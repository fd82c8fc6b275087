<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Case.Case_Jcfkjds" %>
<%@ Import Namespace="System.Linq" %>
<script runat="server">string D(DateTime d) { return d.Year <= 1900 ? "" : d.ToString(d.TimeOfDay.Ticks == 0 ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm"); }</script>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h2>加处罚款决定书</h2>
<p>案号：<%: info.DocNum %><%: info.Num %>　当事人：<%: info.RealName %>　案由：<%: info.CauseActionName %>　发案：<%: D(info.AFDate) %> <%: info.AFAddress %>　承办人：<%: info.ZBRRealName %> <%: info.XBRRealNames %>　<%: config.ComName %></p>
<p>案由：<%: causeaction.Name %></p>
<p>处罚决定书日期：<%: D(xzcfjds.SaveDate) %></p>
<p>调查终结报告：罚款 <%: ajdczjbg.Lower.ToString("0.00") %> 元（<%: ajdczjbg.Upper %>）</p>
<p>催告书：<%: xzjdlxcgs.DocNum %> <%: D(xzjdlxcgs.CGDate) %></p>
<p>附件：<% foreach (var img in Imgs) { %><a href="<%: img %>"><img src="<%: img %>" height="60" alt="<%: img %>"></a> <% } %><a href="UploadImg.aspx?CaseID=<%= info.ID %>&amp;Method=Case_Jcfkjds">管理附件</a></p>
<% foreach (var row in list.Where(x => x.ID > 0).Concat(new[] { new Model.CaseJcfkjdsInfo() })) { %>
<form data-act="Save_CaseJcfkjds" data-back="<%: Request.RawUrl %>">
<input type="hidden" name="ID" value="<%= row.ID %>"><input type="hidden" name="CaseID" value="<%= info.ID %>">
<label>批注 <textarea name="Back"><%: row.Back %></textarea></label>
<label>决定书送达方式 <input name="JueDingSendType" value="<%: row.JueDingSendType %>"></label>
<label>催告日期 <input name="CuiGaoDate" value="<%= D(row.CuiGaoDate) %>"></label>
<label>催告书文号 <input name="CuiGaoDocNum" value="<%: row.CuiGaoDocNum %>"></label>
<label>催告书送达日期 <input name="CuiGaoSendDate" value="<%= D(row.CuiGaoSendDate) %>"></label>
<label>催告书送达方式 <input name="CuiGaoSendType" value="<%: row.CuiGaoSendType %>"></label>
<label>加处罚款金额 <input name="PenaltyMoney" value="<%= row.PenaltyMoney %>"></label>
<label>文书日期 <input name="SaveDate" value="<%= D(row.SaveDate) %>"></label>
<label>附件 <input name="Imgs" value="<%: string.Join(",", Imgs) %>"> <input type="file" data-handle="upload_file_o" data-target="Imgs"></label>
<button type="submit">保存</button>
</form>
<% } %>
</asp:Content>
