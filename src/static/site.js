/* The back office's one page script: signs every call to tools/Admin.ashx (Sign = md5(Act + Timestamp + key)),
   keeps the token from Login, posts forms (form[data-act]; form[data-show] to Update_IsShow), fills list tables (table[data-find]), deletes through
   Delete_* and uploads files through tools/Upload.ashx (input[type=file][data-handle]). A list row also gets links
   (table[data-links="label=url-prefix|..."]) and act buttons (table[data-acts="label=Act|..."], sent ID and IDs = the
   row's ID); button[data-export] posts a signed form so the browser receives the file. */
var Site = (function () {
    function md5(str) {
        function add(x, y) { var l = (x & 0xffff) + (y & 0xffff); return (((x >> 16) + (y >> 16) + (l >> 16)) << 16) | (l & 0xffff); }
        function rol(n, c) { return (n << c) | (n >>> (32 - c)); }
        function cmn(q, a, b, x, s, t) { return add(rol(add(add(a, q), add(x, t)), s), b); }
        function ff(a, b, c, d, x, s, t) { return cmn((b & c) | (~b & d), a, b, x, s, t); }
        function gg(a, b, c, d, x, s, t) { return cmn((b & d) | (c & ~d), a, b, x, s, t); }
        function hh(a, b, c, d, x, s, t) { return cmn(b ^ c ^ d, a, b, x, s, t); }
        function ii(a, b, c, d, x, s, t) { return cmn(c ^ (b | ~d), a, b, x, s, t); }
        var bytes = unescape(encodeURIComponent(str)), n = bytes.length, x = [], i;
        for (i = 0; i < n; i++) x[i >> 2] |= bytes.charCodeAt(i) << ((i % 4) * 8);
        x[n >> 2] |= 0x80 << ((n % 4) * 8);
        x[(((n + 8) >> 6) + 1) * 16 - 2] = n * 8;
        var a = 1732584193, b = -271733879, c = -1732584194, d = 271733878;
        var S = [7, 12, 17, 22, 5, 9, 14, 20, 4, 11, 16, 23, 6, 10, 15, 21], F = [ff, gg, hh, ii];
        for (i = 0; i < x.length; i += 16) {
            var oa = a, ob = b, oc = c, od = d;
            for (var j = 0; j < 64; j++) {
                var r = j >> 4, k = [j, (5 * j + 1) % 16, (3 * j + 5) % 16, (7 * j) % 16][r];
                var t = Math.floor(Math.abs(Math.sin(j + 1)) * 4294967296) | 0;
                var v = F[r](a, b, c, d, x[i + k] | 0, S[r * 4 + j % 4], t);
                a = d; d = c; c = b; b = v;
            }
            a = add(a, oa); b = add(b, ob); c = add(c, oc); d = add(d, od);
        }
        return [a, b, c, d].map(function (w) {
            var h = ''; for (var q = 0; q < 4; q++) h += ('0' + ((w >> (q * 8)) & 255).toString(16)).slice(-2); return h;
        }).join('');
    }

    // The reply as text: Update_IsShow answers with a bare True/False, not JSON.
    function send(act, data) {
        var ts = Math.floor(Date.now() / 1000).toString(), body = new URLSearchParams();
        body.append('Act', act); body.append('Timestamp', ts);
        body.append('Sign', md5(act + ts + window.SIGN_KEY)); body.append('Token', localStorage.getItem('token') || '');
        Object.keys(data || {}).forEach(function (k) { body.append(k, data[k]); });
        return fetch('/tools/Admin.ashx', { method: 'POST', body: body, credentials: 'same-origin' })
            .then(function (r) { return r.text(); });
    }

    function call(act, data) {
        return send(act, data)
            .then(function (t) {
                var json = JSON.parse(t);
                if (json.code === 401) location.href = '/Admin/Login.aspx';
                return json;
            });
    }

    // A signed form posted by the browser itself, for acts that answer with a file (Export_*).
    function download(act, data) {
        var ts = Math.floor(Date.now() / 1000).toString(), form = document.createElement('form');
        form.method = 'post'; form.action = '/tools/Admin.ashx';
        data = Object.assign({ Act: act, Timestamp: ts, Sign: md5(act + ts + window.SIGN_KEY), Token: localStorage.getItem('token') || '' }, data);
        Object.keys(data).forEach(function (k) {
            var i = document.createElement('input'); i.type = 'hidden'; i.name = k; i.value = data[k]; form.appendChild(i);
        });
        document.body.appendChild(form); form.submit(); form.remove();
    }

    function fields(form) {
        var data = {};
        Array.prototype.forEach.call(form.elements, function (el) {
            if (!el.name || el.type === 'file' || ((el.type === 'checkbox' || el.type === 'radio') && !el.checked)) return;
            var v = el.multiple ? Array.prototype.filter.call(el.options, function (o) { return o.selected; }).map(function (o) { return o.value; }).join(',') : el.value;
            data[el.name] = data[el.name] !== undefined ? data[el.name] + ',' + v : v;
        });
        return data;
    }

    function fill(table, page) {
        var cols = table.getAttribute('data-cols').split(','), tbody = table.tBodies[0] || table.appendChild(document.createElement('tbody'));
        var data = fields(document.querySelector(table.getAttribute('data-filter') || 'none') || document.createElement('form'));
        data.PageIndex = page; data.PageSize = table.getAttribute('data-size') || 20;
        call(table.getAttribute('data-find'), data).then(function (json) {
            var list = (json.data && (json.data.List || json.data)) || [];
            tbody.innerHTML = '';
            list.forEach(function (row) {
                var tr = tbody.insertRow();
                cols.forEach(function (c) { tr.insertCell().textContent = row[c] === undefined || row[c] === null ? '' : row[c]; });
                var td = tr.insertCell();
                if (table.getAttribute('data-edit')) td.innerHTML = '<a href="' + table.getAttribute('data-edit') + row.ID + '">编辑</a> ';
                if (table.getAttribute('data-delete')) {
                    var del = document.createElement('button'); del.type = 'button'; del.textContent = '删除';
                    del.onclick = function () {
                        if (confirm('确定删除？')) call(table.getAttribute('data-delete'), { IDs: row.ID, ID: row.ID }).then(function (j) { alert(j.msg); fill(table, page); });
                    };
                    td.appendChild(del);
                }
                (table.getAttribute('data-links') || '').split('|').filter(String).forEach(function (l) {
                    var a = document.createElement('a'); a.href = l.split('=').slice(1).join('=') + row.ID; a.textContent = l.split('=')[0] + ' ';
                    td.appendChild(a);
                });
                (table.getAttribute('data-acts') || '').split('|').filter(String).forEach(function (l) {
                    var b = document.createElement('button'); b.type = 'button'; b.textContent = l.split('=')[0];
                    b.onclick = function () { call(l.split('=')[1], { ID: row.ID, IDs: row.ID }).then(function (j) { alert(j.msg); fill(table, page); }); };
                    td.appendChild(b);
                });
            });
            var count = json.data && json.data.Count, pager = table.nextElementSibling;
            if (pager && pager.className === 'pager') {
                pager.innerHTML = '共 ' + (count || list.length) + ' 条，第 ' + page + ' 页 ';
                [['上一页', page - 1], ['下一页', page + 1]].forEach(function (p) {
                    var b = document.createElement('button'); b.type = 'button'; b.textContent = p[0];
                    b.disabled = p[1] < 1 || (p[1] > page && list.length < data.PageSize);
                    b.onclick = function () { fill(table, p[1]); };
                    pager.appendChild(b);
                });
            }
        });
    }

    document.addEventListener('DOMContentLoaded', function () {
        Array.prototype.forEach.call(document.querySelectorAll('form[data-act]'), function (form) {
            form.addEventListener('submit', function (e) {
                e.preventDefault();
                call(form.getAttribute('data-act'), fields(form)).then(function (json) {
                    if (form.getAttribute('data-act') === 'Login' && json.State) {
                        localStorage.setItem('token', json.data.Token);
                        location.href = '/Admin/Index.aspx';
                        return;
                    }
                    alert(json.msg);
                    if (json.State && form.getAttribute('data-back')) location.href = form.getAttribute('data-back');
                });
            });
        });
        Array.prototype.forEach.call(document.querySelectorAll('form[data-show]'), function (form) {
            form.addEventListener('submit', function (e) {
                e.preventDefault();
                send('Update_IsShow', fields(form)).then(function (t) { alert(t === 'True' ? '修改成功' : '修改失败'); fill(document.querySelector('table[data-find]'), 1); });
            });
        });
        Array.prototype.forEach.call(document.querySelectorAll('table[data-find]'), function (t) { fill(t, 1); });
        Array.prototype.forEach.call(document.querySelectorAll('[data-filter-for]'), function (f) {
            f.addEventListener('submit', function (e) { e.preventDefault(); fill(document.querySelector(f.getAttribute('data-filter-for')), 1); });
        });
        Array.prototype.forEach.call(document.querySelectorAll('button[data-call]'), function (b) {
            b.addEventListener('click', function () {
                call(b.getAttribute('data-call'), JSON.parse(b.getAttribute('data-args') || '{}')).then(function (j) { alert(j.msg); });
            });
        });
        Array.prototype.forEach.call(document.querySelectorAll('button[data-export]'), function (b) {
            b.addEventListener('click', function () { download(b.getAttribute('data-export'), fields(document.querySelector(b.getAttribute('data-filter') || 'none') || document.createElement('form'))); });
        });
        Array.prototype.forEach.call(document.querySelectorAll('input[type=file][data-handle]'), function (input) {
            input.addEventListener('change', function () {
                var body = new FormData();
                Array.prototype.forEach.call(input.files, function (f) { body.append('file', f); });
                fetch('/tools/Upload.ashx?handle=' + input.getAttribute('data-handle'), { method: 'POST', body: body })
                    .then(function (r) { return r.json(); })
                    .then(function (json) {
                        var target = input.form.elements[input.getAttribute('data-target')];
                        var path = json.data && (json.data.Path || json.data.path || json.data);
                        if (target && json.State) target.value = (target.hasAttribute('data-append') && target.value ? target.value + ',' : '') + path;
                        else alert(json.msg);
                    });
            });
        });
    });

    return { md5: md5, call: call, fill: fill, download: download };
})();
