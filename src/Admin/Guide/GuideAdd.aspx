<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Guide.GuideAdd" %>
<script runat="server">
    string D(DateTime d) { return d <= Util.DateHelper.DefaultDate ? "" : d.ToString("yyyy-MM-dd HH:mm"); }
</script>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>指导书 <%: info.DocNum %><%: info.Num %></h2>
    <form data-act="Save_Guide" data-back="GuideList.aspx">
        <input type="hidden" name="ID" value="<%= info.ID %>" />
        <label>名称 <input name="RealName" value="<%: info.RealName %>" /></label>
        <label>负责人 <input name="LegalName" value="<%: info.LegalName %>" /></label>
        <label>地址 <input name="Address" value="<%: info.Address %>" /></label>
        <label>联系人 <input name="PersonName" value="<%: info.PersonName %>" /></label>
        <label>电话 <input name="Mobile" value="<%: info.Mobile %>" /></label>
        <label>事由 <input name="Purpose" value="<%: info.Purpose %>" /></label>
        <label>类型 <input name="Type" value="<%: info.Type %>" /></label>
        <label>是否同意 <input name="IsAgree" value="<%: info.IsAgree %>" /></label>
        <label>签名 <input type="file" data-handle="upload_file_signname" data-target="SignName" /> <input name="SignName" value="<%: info.SignName %>" /></label>
        <label>签名日期 <input name="SignDate" value="<%= D(info.SignDate) %>" /></label>
        <label>回访人 <input name="ContactName" value="<%: info.ContactName %>" /></label>
        <label>回访电话 <input name="ContactPhone" value="<%: info.ContactPhone %>" /></label>
        <label>回访日期 <input name="ContactDate" value="<%= D(info.ContactDate) %>" /></label>
        <label>内容 <textarea name="Context"><%: info.Context %></textarea></label>
        <label>指导日期 <input name="GuardDate" value="<%= D(info.GuardDate) %>" /></label>
        <label>主办人 <input name="ZBRRealName" value="<%: info.ZBRRealName %>" /></label>
        <label>协办人 <input name="XBRRealName" value="<%: info.XBRRealName %>" /></label>
        <button type="submit">保存</button>
    </form>
</asp:Content>
