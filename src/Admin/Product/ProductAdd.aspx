<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Product.ProductAdd" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2><%= info.ID == 0 ? "新增产品" : "编辑产品" %></h2>
    <form data-act="Save_Product" data-back="ProductList.aspx">
        <input type="hidden" name="ID" value="<%= info.ID %>" />
        <input type="hidden" name="Source" value="0" />
        <label>分类 <select><% foreach (var c in categorylist) { %><option value="<%= c.ID %>"><%: c.Name %></option><% } %></select></label>
        <label>编码 <input name="Num" value="<%: info.Num %>" /></label>
        <label>名称 <input name="Name" value="<%: info.Name %>" size="50" /></label>
        <label>主图 <input name="Img" value="<%: info.Img %>" /> <input type="file" data-handle="upload_file_o" data-target="Img" /></label>
        <label>图集 <input name="Imgs" value="<%: info.Imgs %>" size="60" /> <input type="file" data-add="Imgs" data-up="upload_file_p" /></label>
        <label>原价 <input name="MarketMoney" value="<%= info.MarketMoney %>" /></label>
        <label>价格 <input name="Coin" value="<%= info.Coin %>" /></label>
        <label>单位 <input name="Unit" value="<%: info.Unit %>" /></label>
        <label>库存 <input name="InventoryCount" value="<%= info.InventoryCount %>" /></label>
        <label>编辑器 <select name="ContextType"><option value="1">富文本</option><option value="2"<%= info.ContextType == 2 ? " selected" : "" %>>Markdown</option></select></label>
        <label>图文 <input type="file" data-add="Imgtext" data-up="upload_file_p" /><br /><textarea name="Imgtext" rows="3" cols="80"><%: info.Imgtext %></textarea></label>
        <label>内容 <input type="file" data-add="Context" data-up="upload_file_by_tinymce" /><br /><textarea name="Context" rows="12" cols="80"><%: info.Context %></textarea></label>
        <label>浏览量 <input name="ClickCount" value="<%= info.ClickCount %>" /></label>
        <label>排序 <input name="Sort" value="<%= info.Sort %>" /></label>
        <button type="submit">保存</button>
    </form>
    <script>
        // 图集、图文：上传后把路径接在后面（逗号分隔）；内容：插入 <img>
        Array.prototype.forEach.call(document.querySelectorAll('[data-add]'), function (input) {
            input.addEventListener('change', function () {
                var body = new FormData(), box = input.form.elements[input.getAttribute('data-add')];
                body.append('file', input.files[0]);
                fetch('/tools/Upload.ashx?handle=' + input.getAttribute('data-up'), { method: 'POST', body: body })
                    .then(function (r) { return r.json(); })
                    .then(function (j) {
                        var path = j.data.Path || j.data;
                        box.value = box.name === 'Context' ? box.value + '<img src="' + path + '" />' : (box.value ? box.value + ',' : '') + path;
                    });
            });
        });
    </script>
</asp:Content>
