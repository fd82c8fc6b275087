<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Ad.NewsSelect" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>选择新闻</h2>
    <table id="t" data-find="Find_News" data-cols="ID,Title,CreateDate">
        <thead><tr><th>ID</th><th>标题</th><th>时间</th><th></th></tr></thead>
        <tbody></tbody>
    </table>
    <div class="pager"></div>
    <script>
        // 点一行：把它的 ID 与名称填回打开本页的广告表单
        document.querySelector('#t tbody').addEventListener('click', function (e) {
            var tr = e.target.closest('tr'), f = window.opener && window.opener.document;
            if (!tr || !f) return;
            f.querySelector('[name=SID]').value = tr.cells[0].textContent;
            f.querySelector('[name=Type]').value = '1';
            f.getElementById('title').textContent = tr.cells[1].textContent;
            window.close();
        });
    </script>
</asp:Content>
