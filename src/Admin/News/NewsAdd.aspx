<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.News.NewsAdd" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2><%= info.ID == 0 ? "新增新闻" : "编辑新闻" %></h2>
    <form data-act="Save_News" data-back="NewsList.aspx">
        <input type="hidden" name="ID" value="<%= info.ID %>" />
        <input type="hidden" name="Source" value="0" />
        <label>分类 <select name="NewsTypeID">
            <% foreach (var t in newstypelist) { %><option value="<%= t.ID %>"<%= t.ID == info.NewsTypeID ? " selected" : "" %>><%: t.Name %></option><% } %>
        </select></label>
        <label>标题 <input name="Title" value="<%: info.Title %>" size="50" /></label>
        <label>图片 <input name="Img" value="<%: info.Img %>" /> <input type="file" data-handle="upload_file_o" data-target="Img" /></label>
        <label>内容 <input type="file" data-rich="Context" /><br /><textarea name="Context" rows="12" cols="80"><%: info.Context %></textarea></label>
        <label>浏览量 <input name="ClickCount" value="<%= info.ClickCount %>" /></label>
        <label>排序 <input name="Sort" value="<%= info.Sort %>" /></label>
        <button type="submit">保存</button>
    </form>
    <script>
        // 内容中的图片：经 upload_file_by_tinymce 上传，回复的 data 是路径，插入内容末尾
        document.querySelector('[data-rich]').addEventListener('change', function () {
            var body = new FormData(), box = this.form.elements[this.getAttribute('data-rich')];
            body.append('file', this.files[0]);
            fetch('/tools/Upload.ashx?handle=upload_file_by_tinymce', { method: 'POST', body: body })
                .then(function (r) { return r.json(); })
                .then(function (j) { box.value += '<img src="' + j.data + '" />'; });
        });
    </script>
</asp:Content>
