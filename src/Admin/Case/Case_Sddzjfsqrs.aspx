<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Case.Case_Sddzjfsqrs" %>
<%@ Import Namespace="System.Linq" %>
<script runat="server">string D(DateTime d) { return d.Year <= 1900 ? "" : d.ToString(d.TimeOfDay.Ticks == 0 ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm"); }</script>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h2>送达地址确认书</h2>
<p>案号：<%: info.DocNum %><%: info.Num %>　当事人：<%: info.RealName %>　案由：<%: info.CauseActionName %>　发案：<%: D(info.AFDate) %> <%: info.AFAddress %>　承办人：<%: info.ZBRRealName %> <%: info.XBRRealNames %>　<%: config.ComName %></p>
<p>附件：<% foreach (var img in Imgs) { %><a href="<%: img %>"><img src="<%: img %>" height="60" alt="<%: img %>"></a> <% } %><a href="UploadImg.aspx?CaseID=<%= info.ID %>&amp;Method=Case_Sddzjfsqrs">管理附件</a></p>
<form data-act="Save_CaseSddzjfsqrs" data-back="<%: Request.RawUrl %>">
<input type="hidden" name="ID" value="<%= entity.ID %>"><input type="hidden" name="CaseID" value="<%= info.ID %>">
<label>批注 <textarea name="Back"><%: entity.Back %></textarea></label>
<label>受送达人 <input name="ReceiveName" value="<%: entity.ReceiveName %>"></label>
<label>受送达人电话 <input name="ReceiveMobile" value="<%: entity.ReceiveMobile %>"></label>
<label>受送达人证件类型 <input name="ReceiveCardType" value="<%: entity.ReceiveCardType %>"></label>
<label>受送达人证件号 <input name="ReceiveIDCard" value="<%: entity.ReceiveIDCard %>"></label>
<label>送达地址 <input name="ReceiveAddress" value="<%: entity.ReceiveAddress %>"></label>
<label>邮编 <input name="ReceivePostCode" value="<%: entity.ReceivePostCode %>"></label>
<label>是否电子送达 <input name="IsESend" value="<%= entity.IsESend %>"></label>
<label>接收短信的手机 <input name="EMobile" value="<%: entity.EMobile %>"></label>
<label>传真 <input name="EFax" value="<%: entity.EFax %>"></label>
<label>电子邮箱 <input name="EMail" value="<%: entity.EMail %>"></label>
<label>文书日期 <input name="SaveDate" value="<%= D(entity.SaveDate) %>"></label>
<label>附件 <input name="Imgs" value="<%: string.Join(",", Imgs) %>"> <input type="file" data-handle="upload_file_o" data-target="Imgs"></label>
<button type="submit">保存</button>
</form>
</asp:Content>
