<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Product.ProductList" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>产品管理</h2>
    <p>分类 <select id="c1"><option value="0">全部</option>
        <% foreach (var c in category1list) { %><option value="<%= c.ID %>"><%: c.Name %></option><% } %>
    </select> <select id="c2"></select> <a href="ProductAdd.aspx">新增</a></p>
    <table id="t" data-find="Find_Product" data-cols="ID,Num,Name,Img,MarketMoney,Coin,Unit,InventoryCount,Sort" data-edit="ProductAdd.aspx?ID=" data-delete="Delete_Product">
        <thead><tr><th>ID</th><th>编码</th><th>名称</th><th>图片</th><th>原价</th><th>价格</th><th>单位</th><th>库存</th><th>排序</th><th>操作</th></tr></thead>
        <tbody></tbody>
    </table>
    <div class="pager"></div>
    <script>
        // 二级分类随一级分类而变
        var categorys = <%= categorys %>;
        document.getElementById('c1').addEventListener('change', function () {
            var c2 = document.getElementById('c2'), id = +this.value;
            c2.innerHTML = '';
            categorys.filter(function (c) { return id && c.ParentID === id; }).forEach(function (c) { c2.add(new Option(c.Name, c.ID)); });
        });
    </script>
</asp:Content>
