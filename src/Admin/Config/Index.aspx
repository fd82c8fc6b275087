<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Config.Index" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>系统设置</h2>
    <p><button type="button" data-call="Clear_Cache">清除缓存</button></p>
    <form data-act="Update_Config" data-back="Index.aspx">
        <label>Logo <img src="<%: info.Logo %>" height="40" alt="" /> <input name="Logo" value="<%: info.Logo %>" /> <input type="file" data-handle="upload_file_o" data-target="Logo" /></label>
        <label>系统名称 <input name="WebName" value="<%: info.WebName %>" size="40" /></label>
        <label>单位名称 <input name="ComName" value="<%: info.ComName %>" size="40" /></label>
        <label>开户银行 <input name="BankName" value="<%: info.BankName %>" size="40" /></label>
        <label>账户名称 <input name="BankAccount" value="<%: info.BankAccount %>" size="40" /></label>
        <label>银行账号 <input name="BankNum" value="<%: info.BankNum %>" size="40" /></label>
        <label>复议机关 <input name="Government" value="<%: info.Government %>" size="40" /></label>
        <label>诉讼法院 <input name="Courthouse" value="<%: info.Courthouse %>" size="40" /></label>
        <label>联系人 <input name="Contact" value="<%: info.Contact %>" /></label>
        <label>地址 <input name="Address" value="<%: info.Address %>" size="40" /></label>
        <label>电话 <input name="Phone" value="<%: info.Phone %>" /></label>
        <label>编号方式 <input name="NumType" value="<%= info.NumType %>" size="4" /></label>
        <label>编号位数 <input name="ZeroCount" value="<%= info.ZeroCount %>" size="4" /></label>
        <label>简易程序责改 1 <textarea name="EasyZeGai1" rows="3" cols="80"><%: info.EasyZeGai1 %></textarea></label>
        <label>简易程序责改 2 <textarea name="EasyZeGai2" rows="3" cols="80"><%: info.EasyZeGai2 %></textarea></label>
        <label>当场处罚 1 <textarea name="EasyChuFa1" rows="3" cols="80"><%: info.EasyChuFa1 %></textarea></label>
        <label>当场处罚 2 <textarea name="EasyChuFa2" rows="3" cols="80"><%: info.EasyChuFa2 %></textarea></label>
        <label>当场处罚 3 <textarea name="EasyChuFa3" rows="3" cols="80"><%: info.EasyChuFa3 %></textarea></label>
        <label>简易程序打印 <textarea name="EasyPrint" rows="3" cols="80"><%: info.EasyPrint %></textarea></label>
        <label>违停依据 <input name="ParkWhich" value="<%: info.ParkWhich %>" size="40" /></label>
        <label>违停处理地址 <input name="ParkAddress" value="<%: info.ParkAddress %>" size="40" /></label>
        <label>违停电话 <input name="ParkPhone" value="<%: info.ParkPhone %>" /></label>
        <label>违停告知 <textarea name="ParkGaoZhi" rows="3" cols="80"><%: info.ParkGaoZhi %></textarea></label>
        <label>违停处罚 1 <textarea name="ParkChuFa1" rows="3" cols="80"><%: info.ParkChuFa1 %></textarea></label>
        <label>违停处罚 2 <textarea name="ParkChuFa2" rows="3" cols="80"><%: info.ParkChuFa2 %></textarea></label>
        <label>违停处罚 3 <textarea name="ParkChuFa3" rows="3" cols="80"><%: info.ParkChuFa3 %></textarea></label>
        <label>违停打印 <textarea name="ParkPrint" rows="3" cols="80"><%: info.ParkPrint %></textarea></label>
        <button type="submit">保存</button>
    </form>
</asp:Content>
