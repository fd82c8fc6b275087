<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Config.UpCode" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2>代码更新</h2>
    <p>上传到：<%: domain %></p>
    <form id="up" data-act="Save_UpFiles" data-back="UpCode.aspx">
        <ul id="n0"></ul>
        <button type="submit">保存选择</button>
    </form>
    <script>
        // 文件树：每个节点 {id, pId, name, title（绝对路径）, checked, type：1 文件夹，2 文件}；保存的是相对站点根的路径
        var root = '<%= root.Replace("\\", "/") %>', nodes = [<%= nodejson %>];
        nodes.forEach(function (n) {
            var rel = n.title.substring(root.length), li = document.createElement('li');
            li.innerHTML = '<label><input type="checkbox" name="' + (n.type == 1 ? 'UpFolds' : 'UpFiles') + '"' + (n.checked ? ' checked' : '') + ' /></label>';
            li.querySelector('input').value = rel;
            li.querySelector('label').appendChild(document.createTextNode(rel));
            if (n.type == 1) {
                li.appendChild(document.createElement('ul')).id = 'n' + n.id;
            } else {
                var b = li.appendChild(document.createElement('button'));
                b.type = 'button'; b.textContent = '上传';
                b.onclick = function () { Site.call('Upload_UpFiles', { file: rel }).then(function (j) { alert(j.msg); }); };
            }
            document.getElementById('n' + n.pId).appendChild(li);
        });
    </script>
</asp:Content>
