<%@ Page Language="C#" %>
<% Session.Clear(); %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>登录</title>
    <link rel="stylesheet" href="/static/site.css" />
    <script>window.SIGN_KEY = '<%= System.Configuration.ConfigurationManager.AppSettings["SignKey"] %>'; localStorage.removeItem('token');</script>
    <script src="/static/site.js"></script>
</head>
<body>
    <form class="login" data-act="Login">
        <h1>行政执法案件管理</h1>
        <input type="hidden" name="Source" value="0" />
        <label>用户名 <input name="UserName" /></label>
        <label>密码 <input name="UserPwd" type="password" /></label>
        <label><input name="RememberMe" type="checkbox" value="true" /> 记住我</label>
        <button type="submit">登录</button>
    </form>
</body>
</html>
