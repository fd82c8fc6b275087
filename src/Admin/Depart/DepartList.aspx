<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Depart.DepartList" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>部门管理</h2>
    <p><a href="DepartAdd.aspx">新增</a></p>
    <table id="t" data-find="Find_Depart" data-cols="ID,Num,Name,DocNum,CaseFirstNum,EasyFirstNum,ParkFirstNum,IsShow,Sort" data-edit="DepartAdd.aspx?ID=" data-delete="Delete_Depart">
        <thead><tr><th>ID</th><th>编号</th><th>名称</th><th>文号</th><th>案件起始号</th><th>简易起始号</th><th>违停起始号</th><th>显示</th><th>排序</th><th>操作</th></tr></thead>
        <tbody></tbody>
    </table>
    <div class="pager"></div>
    <form data-act="UpdateFirstNum" data-back="DepartList.aspx">
        部门ID <input name="ID" size="4" />
        <select name="Column"><option value="CaseFirstNum">案件起始号</option><option value="EasyFirstNum">简易起始号</option><option value="ParkFirstNum">违停起始号</option></select>
        <input name="FirstNum" size="6" /> <button type="submit">修改起始号</button>
    </form>
    <form data-show>
        <input type="hidden" name="Table" value="m_depart" />
        部门ID <input name="ID" size="4" /> <select name="IsShow"><option value="1">显示</option><option value="0">隐藏</option></select>
        <button type="submit">改显示</button>
    </form>
</asp:Content>
