<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Ad.AdAdd" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2><%= info.ID == 0 ? "新增广告" : "编辑广告" %></h2>
    <form data-act="Save_Ad" data-back="AdList.aspx">
        <input type="hidden" name="ID" value="<%= info.ID %>" />
        <input type="hidden" name="Source" value="0" />
        <label>名称 <input name="Name" value="<%: info.Name %>" /></label>
        <label>图片 <input name="Img" value="<%: info.Img %>" /> <input type="file" data-handle="upload_file_o" data-target="Img" /></label>
        <label>链接 <input name="Link" value="<%: info.Link %>" /></label>
        <label>位置 <input name="Position" value="<%= info.Position %>" /></label>
        <label>类型 <select name="Type">
            <option value="0"<%= info.Type != 1 && info.Type != 5 ? " selected" : "" %>>链接</option>
            <option value="1"<%= info.Type == 1 ? " selected" : "" %>>新闻</option>
            <option value="5"<%= info.Type == 5 ? " selected" : "" %>>产品</option>
        </select></label>
        <label>关联 <input type="hidden" name="SID" value="<%= info.SID %>" /><span id="title"><%: title %></span>
            <button type="button" onclick="window.open('NewsSelect.aspx')">选择新闻</button>
            <button type="button" onclick="window.open('ProductSelect.aspx')">选择产品</button></label>
        <label>排序 <input name="Sort" value="<%= info.Sort %>" /></label>
        <label>开始时间 <input name="BeginDate" value="<%= info.BeginDate.ToString("yyyy-MM-dd HH:mm:ss") %>" /></label>
        <label>结束时间 <input name="EndDate" value="<%= info.EndDate.ToString("yyyy-MM-dd HH:mm:ss") %>" /></label>
        <button type="submit">保存</button>
    </form>
</asp:Content>
