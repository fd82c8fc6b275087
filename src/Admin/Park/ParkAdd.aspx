<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Park.ParkAdd" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>违停记录 <%: info.Num %></h2>
    <form data-act="Save_Park" data-back="ParkList.aspx">
        <input type="hidden" name="ID" value="<%= info.ID %>" />
        <input type="hidden" name="DepartID" value="<%= info.ID == 0 ? BLL.BusinessHelper.MyAdmin.DepartID : info.DepartID %>" />
        <input type="hidden" name="State" value="<%= info.State %>" />
        <input type="hidden" name="HandleID" value="<%= info.HandleID %>" />
        <input type="hidden" name="HandleDate" value="<%= info.HandleDate <= Util.DateHelper.DefaultDate ? "" : info.HandleDate.ToString("yyyy-MM-dd HH:mm:ss") %>" />
        <label>车牌 <input name="CarNum" value="<%: info.CarNum %>" /></label>
        <label>颜色 <input name="CarColor" value="<%: info.CarColor %>" /></label>
        <label>车型 <input name="CarType" value="<%: info.CarType %>" /></label>
        <label>纬度 <input name="Lat" value="<%= info.Lat %>" /> 经度 <input name="Lng" value="<%= info.Lng %>" /></label>
        <label>地点 <input name="Address" value="<%: info.Address %>" /></label>
        <label>照片 <input type="file" data-handle="upload_file_o" data-target="Imgs" /></label>
        <label>照片地址 <textarea name="Imgs" data-append="1"><%: info.Imgs %></textarea></label>
        <label>执法人 <input name="ZBRRealName" value="<%: info.ZBRRealName %>" /> 执法证号 <input name="ZBRLawNum" value="<%: info.ZBRLawNum %>" /></label>
        <button type="submit">保存</button>
    </form>
</asp:Content>
