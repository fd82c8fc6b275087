<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Easy.EasyAdd" %>
<script runat="server">
    string D(DateTime d) { return d <= Util.DateHelper.DefaultDate ? "" : d.ToString("yyyy-MM-dd HH:mm"); }
    string Sel(bool on) { return on ? "selected" : ""; }
    // 保存的名字不在执法人员列表里（如 App 保存的）时，仍作为选中项保留
    bool Kept(string name) { return !string.IsNullOrEmpty(name) && !zxbrlist.Exists(u => u.RealName == name); }
</script>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>简易程序 <%: info.DocNum %><%: info.Num %></h2>
    <form data-act="Save_Easy" data-back="EasyList.aspx?Type=<%= info.ID == 0 ? Request["Type"] : info.Type.ToString() %>">
        <input type="hidden" name="ID" value="<%= info.ID %>" />
        <input type="hidden" name="DepartID" value="<%= DepartID %>" />
        <input type="hidden" name="Type" value="<%= info.ID == 0 ? Request["Type"] : info.Type.ToString() %>" />
        <input type="hidden" name="State" value="<%= info.State %>" />
        <input type="hidden" name="DeleteType" value="<%= info.DeleteType %>" />
        <input type="hidden" name="OrderDate" value="<%= D(info.OrderDate) %>" />
        <input type="hidden" name="JADate" value="<%= D(info.JADate) %>" />
        <input type="hidden" name="Num" value="<%: info.Num %>" />
        <input type="hidden" name="DocNum" value="<%: info.DocNum %>" />
        <label>案由 <select name="EasyCauseActionID">
            <% foreach (var c in causeactionlist) { %><option value="<%= c.ID %>" <%= Sel(c.ID == info.EasyCauseActionID) %>><%: c.Name %></option><% } %>
        </select></label>
        <label>当事人类型 <select name="PersonType"><option value="1" <%= Sel(info.PersonType != 2) %>>个人</option><option value="2" <%= Sel(info.PersonType == 2) %>>单位</option></select></label>
        <label>当事人 <input name="RealName" value="<%: info.RealName %>" /></label>
        <label>电话 <input name="Mobile" value="<%: info.Mobile %>" /></label>
        <label>身份证号 <input name="IDCard" value="<%: info.IDCard %>" /></label>
        <label>住址 <input name="Address" value="<%: info.Address %>" /> 纬度 <input name="Lat" value="<%= info.Lat %>" /> 经度 <input name="Lng" value="<%= info.Lng %>" /></label>
        <label>违法地点 <input name="AFAddress" value="<%: info.AFAddress %>" /> 纬度 <input name="AFLat" value="<%= info.AFLat %>" /> 经度 <input name="AFLng" value="<%= info.AFLng %>" /></label>
        <label>违法时间 <input name="AFDate" value="<%= D(info.AFDate) %>" /></label>
        <label>改正 <select name="CorrectType"><option value="1" <%= Sel(info.CorrectType != 2) %>>立即改正</option><option value="2" <%= Sel(info.CorrectType == 2) %>>限期改正</option></select>
            期限 <input name="CorrectDate" value="<%= D(info.CorrectDate) %>" /></label>
        <label>处罚 <select name="PunishType"><option value="1" <%= Sel(info.PunishType == 1) %>>警告</option><option value="2" <%= Sel(info.PunishType != 1) %>>罚款</option></select>
            金额 <input name="PunishMoney" value="<%= info.PunishMoney %>" /></label>
        <label>缴纳 <select name="PerformType"><option value="1" <%= Sel(info.PerformType != 2) %>>当场收缴</option><option value="2" <%= Sel(info.PerformType == 2) %>>限期缴纳</option></select>
            期限 <input name="ExtendDate" value="<%= D(info.ExtendDate) %>" /></label>
        <label>票据号 <input name="BillNum" value="<%: info.BillNum %>" /></label>
        <label>照片 <input type="file" data-handle="upload_file_o" data-target="Imgs" /></label>
        <label>照片地址 <textarea name="Imgs" data-append="1"><%: info.Imgs %></textarea></label>
        <label>执法人 <select name="ZBRRealName" data-law="ZBRLawNum"><option value="" data-lawnum=""></option>
            <% if (Kept(info.ZBRRealName)) { %><option value="<%: info.ZBRRealName %>" data-lawnum="<%: info.ZBRLawNum %>" selected><%: info.ZBRRealName %></option><% } %>
            <% foreach (var u in zxbrlist) { %><option value="<%: u.RealName %>" data-lawnum="<%: u.LawNum %>" <%= Sel(u.RealName == info.ZBRRealName) %>><%: u.RealName %></option><% } %>
        </select> 执法证号 <input name="ZBRLawNum" value="<%: info.ZBRLawNum %>" /></label>
        <label>协办人 <select name="XBRRealName" data-law="XBRLawNum"><option value="" data-lawnum=""></option>
            <% if (Kept(info.XBRRealName)) { %><option value="<%: info.XBRRealName %>" data-lawnum="<%: info.XBRLawNum %>" selected><%: info.XBRRealName %></option><% } %>
            <% foreach (var u in zxbrlist) { %><option value="<%: u.RealName %>" data-lawnum="<%: u.LawNum %>" <%= Sel(u.RealName == info.XBRRealName) %>><%: u.RealName %></option><% } %>
        </select> 执法证号 <input name="XBRLawNum" value="<%: info.XBRLawNum %>" /></label>
        <button type="submit">保存</button>
    </form>
    <script>
        Array.prototype.forEach.call(document.querySelectorAll('select[data-law]'), function (s) {
            s.onchange = function () { s.form.elements[s.getAttribute('data-law')].value = s.options[s.selectedIndex].getAttribute('data-lawnum'); };
        });
    </script>
</asp:Content>
