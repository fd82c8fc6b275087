<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Service.ServiceList" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>客服管理</h2>
    <table id="t" data-find="Find_Service" data-cols="ID,Name,Mobile,Sort" data-delete="Delete_Service">
        <thead><tr><th>ID</th><th>名称</th><th>电话</th><th>排序</th><th>操作</th></tr></thead>
        <tbody></tbody>
    </table>
    <div class="pager"></div>
    <p>点一行编辑；ID 为 0 时新增</p>
    <form id="f" data-act="Save_Service" data-back="ServiceList.aspx">
        <input type="hidden" name="Source" value="0" />
        ID <input name="ID" value="0" size="4" readonly />
        名称 <input name="Name" /> 电话 <input name="Mobile" /> 排序 <input name="Sort" value="0" size="4" />
        <button type="submit">保存</button> <button type="reset">新增</button>
    </form>
    <script>
        document.querySelector('#t tbody').addEventListener('click', function (e) {
            var tr = e.target.closest('tr'), f = document.getElementById('f');
            if (!tr || e.target.tagName === 'BUTTON') return;
            ['ID', 'Name', 'Mobile', 'Sort'].forEach(function (k, i) { f.elements[k].value = tr.cells[i].textContent; });
        });
    </script>
</asp:Content>
