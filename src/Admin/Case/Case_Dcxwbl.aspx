<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Case.Case_Dcxwbl" %>
<%@ Import Namespace="System.Linq" %>
<script runat="server">string D(DateTime d) { return d.Year <= 1900 ? "" : d.ToString(d.TimeOfDay.Ticks == 0 ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm"); }</script>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h2>调查询问笔录</h2>
<p>案号：<%: info.DocNum %><%: info.Num %>　当事人：<%: info.RealName %>　案由：<%: info.CauseActionName %>　案件来源：<%: causefromlist.Where(c => c.ID == info.CauseFromID).Select(c => c.Name).FirstOrDefault() %>　发案：<%: D(info.AFDate) %> <%: info.AFAddress %>　承办人：<%: info.ZBRRealName %> <%: info.XBRRealNames %>　<%: config.ComName %></p>
<p>附件：<% foreach (var img in Imgs) { %><a href="<%: img %>"><img src="<%: img %>" height="60" alt="<%: img %>"></a> <% } %><a href="UploadImg.aspx?CaseID=<%= info.ID %>&amp;Method=Case_Dcxwbl">管理附件</a></p>
<% foreach (var row in list.Where(x => x.ID > 0).Concat(new[] { new Model.CaseDcxwblInfo() })) { %>
<form data-act="Save_CaseDcxwbl" data-back="<%: Request.RawUrl %>">
<input type="hidden" name="ID" value="<%= row.ID %>"><input type="hidden" name="CaseID" value="<%= info.ID %>">
<label>批注 <textarea name="Back"><%: row.Back %></textarea></label>
<label>开始时间 <input name="BeginDate" value="<%= D(row.BeginDate) %>"></label>
<label>结束时间 <input name="EndDate" value="<%= D(row.EndDate) %>"></label>
<label>询问地点 <input name="AskAddress" value="<%: row.AskAddress %>"></label>
<label>事由 <textarea name="Reason"><%: row.Reason %></textarea></label>
<label>姓名 <input name="RealName" value="<%: row.RealName %>"></label>
<label>工作单位 <input name="WorkUnit" value="<%: row.WorkUnit %>"></label>
<label>证件类型 <input name="CardType" value="<%: row.CardType %>"></label>
<label>证件号码 <input name="IDCard" value="<%: row.IDCard %>"></label>
<label>地点 <input name="Address" value="<%: row.Address %>"></label>
<label>电话 <input name="Mobile" value="<%: row.Mobile %>"></label>
<label>与当事人关系 <input name="RelationShip" value="<%: row.RelationShip %>"></label>
<label>是否申请回避 <input name="ApplyAvoid" value="<%: row.ApplyAvoid %>"></label>
<label>询问内容 <textarea name="AskContext"><%: row.AskContext %></textarea></label>
<label>附件 <input name="Imgs" value="<%: string.Join(",", Imgs) %>"> <input type="file" data-handle="upload_file_o" data-target="Imgs"></label>
<button type="submit">保存</button>
</form>
<% } %>
</asp:Content>
