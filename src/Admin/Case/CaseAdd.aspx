<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Case.CaseAdd" %>
<%@ Import Namespace="System.Linq" %>
<script runat="server">
    string D(DateTime d) { return d <= Util.DateHelper.DefaultDate ? "" : d.ToString("yyyy-MM-dd HH:mm"); }
    // 选人：姓名下拉（按执法证号选中），执法证号跟着选中的人走
    string Officer(string label, string prefix, System.Collections.Generic.IEnumerable<Model.UserInfo> users, string realName, string lawNum)
    {
        var sb = new System.Text.StringBuilder();
        sb.AppendFormat("<label>{0} <select name=\"{1}RealName\" data-law=\"{1}LawNum\"><option value=\"\" data-lawnum=\"\"></option>", label, prefix);
        foreach (var u in users)
        {
            bool on = lawNum != "" ? u.LawNum == lawNum : u.RealName == realName;
            sb.AppendFormat("<option value=\"{0}\" data-lawnum=\"{1}\"{2}>{0}</option>", HttpUtility.HtmlAttributeEncode(u.RealName), HttpUtility.HtmlAttributeEncode(u.LawNum), on ? " selected" : "");
        }
        sb.AppendFormat("</select> 执法证号 <input name=\"{0}LawNum\" value=\"{1}\" /></label>", prefix, HttpUtility.HtmlAttributeEncode(lawNum));
        return sb.ToString();
    }
</script>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2><%= info.ID == 0 ? "新增案件" : "编辑案件" %></h2>
    <form data-act="Save_Case" data-back="CaseList.aspx">
        <input type="hidden" name="ID" value="<%= info.ID %>" />
        <input type="hidden" name="Type" value="<%= info.Type %>" />
        <label>编号 <input name="Num" value="<%: info.Num %>" />（部门 <%= DepartID %>）</label>
        <label>案由 <select name="CauseActionID">
            <% foreach (var c in causeactionlist) { %><option value="<%= c.ID %>" <%= c.ID == info.CauseActionID ? "selected" : "" %>><%: c.Name %></option><% } %>
        </select> <%: causeaction.Name %></label>
        <label>当事人类型 <select name="PersonType" id="PersonType">
            <% for (int t = 1; t <= 2; t++) { %><option value="<%= t %>" data-real="<%= FindRealName(t) %>" data-legal="<%= FindLegalName(t) %>" <%= t == info.PersonType ? "selected" : "" %>><%= Util.Common.PersonType[t] %></option><% } %>
        </select></label>
        <label>身份证识别 <input type="file" data-ocr="upload_file_x" /></label>
        <label>营业执照识别 <input type="file" data-ocr="upload_file_b" /></label>
        <label><span id="RealNameLabel"><%= FindRealName(info.PersonType) %></span> <input name="RealName" value="<%: info.RealName %>" /></label>
        <label><span id="LegalNameLabel"><%= FindLegalName(info.PersonType) %></span> <input name="LegalName" value="<%: info.LegalName %>" /></label>
        <label>出生日期 <input name="Birthday" value="<%= D(info.Birthday) %>" /></label>
        <label>工作单位 <input name="WorkUnit" value="<%: info.WorkUnit %>" /></label>
        <label>性别 <select name="Sex"><option <%= info.Sex == "男" ? "selected" : "" %>>男</option><option <%= info.Sex == "女" ? "selected" : "" %>>女</option></select></label>
        <label>年龄 <input name="Age" value="<%= info.Age %>" /></label>
        <label>证件类型 <input name="CardType" value="<%: info.CardType %>" /></label>
        <label>证件号码 <input name="IDCard" value="<%: info.IDCard %>" /></label>
        <label>统一社会信用代码 <input name="CreditCode" value="<%: info.CreditCode %>" /></label>
        <label>职务 <input name="Duty" value="<%: info.Duty %>" /></label>
        <label>电话 <input name="Mobile" value="<%: info.Mobile %>" /></label>
        <label>住址 <input name="Address" value="<%: info.Address %>" /></label>
        <label>单位地址 <input name="WorkAddress" value="<%: info.WorkAddress %>" /></label>
        <label>立案日期 <input name="LADate" value="<%= D(info.LADate) %>" /></label>
        <label>案发时间 <input name="AFDate" value="<%= D(info.AFDate) %>" /></label>
        <label>案发地点 <input name="AFAddress" value="<%: info.AFAddress %>" /></label>
        <label>限期改正日期 <input name="XQGZDate" value="<%= D(info.XQGZDate) %>" /></label>
        <label>暂存时间 <input name="ZCZFDate" value="<%= D(info.ZCZFDate) %>" /></label>
        <label>责令改正情况 <textarea name="ZLGZQSQK"><%: info.ZLGZQSQK %></textarea></label>
        <label>违法情况 <textarea name="WFQK"><%: info.WFQK %></textarea></label>
        <%= Officer("主办人", "ZBR", zxbrlist, info.ZBRRealName, info.ZBRLawNum) %>
        <%= Officer("协办人", "XBR", zxbrlist, info.XBRRealName, info.XBRLawNum) %>
        <label>协办人2 <select name="XBRRealName2" data-law="XBRLawNum2"><option value="" data-lawnum=""></option>
            <% foreach (var u in zxbrlist) { %><option value="<%: u.RealName %>" data-lawnum="<%: u.LawNum %>" <%= u.RealName == info.XBRRealName2 ? "selected" : "" %>><%: u.RealName %></option><% } %>
        </select> 执法证号 <input name="XBRLawNum2" value="<%: info.XBRLawNum2 %>" /></label>
        <%= Officer("承办机构负责人", "CBJG", cbjglist, info.CBJGRealName, info.CBJGLawNum) %>
        <%= Officer("分管领导", "FGLD", userlist.Where(x => x.RoleID == AuditThreeRoleID), info.FGLDRealName, info.FGLDLawNum) %>
        <%= Officer("单位领导", "DWLD", userlist.Where(x => x.RoleID == AuditFourRoleID), info.DWLDRealName, info.DWLDLawNum) %>
        <%= Officer("法制审核", "FZJG", userlist.Where(x => x.RoleID == AuditFiveRoleID), info.FZJGRealName, info.FZJGLawNum) %>
        <%= Officer("行政机关负责人", "XZJG", userlist.Where(x => x.RoleID == AuditSixRoleID), info.XZJGRealName, info.XZJGLawNum) %>
        <button type="submit">保存</button>
    </form>
    <script>
        document.getElementById('PersonType').onchange = function () {
            var o = this.options[this.selectedIndex];
            document.getElementById('RealNameLabel').textContent = o.getAttribute('data-real');
            document.getElementById('LegalNameLabel').textContent = o.getAttribute('data-legal');
        };
        Array.prototype.forEach.call(document.querySelectorAll('select[data-law]'), function (s) {
            s.onchange = function () { s.form.elements[s.getAttribute('data-law')].value = s.options[s.selectedIndex].getAttribute('data-lawnum'); };
        });
        // 身份证、营业执照经识别服务，识别出的字段填进表单
        Array.prototype.forEach.call(document.querySelectorAll('input[data-ocr]'), function (input) {
            input.onchange = function () {
                var body = new FormData(); body.append('file', input.files[0]);
                fetch('/tools/Upload.ashx?handle=' + input.getAttribute('data-ocr'), { method: 'POST', body: body })
                    .then(function (r) { return r.json(); })
                    .then(function (j) {
                        Object.keys(j.data || {}).forEach(function (k) { if (j.data[k] && input.form.elements[k]) input.form.elements[k].value = j.data[k]; });
                    });
            };
        });
    </script>
</asp:Content>
