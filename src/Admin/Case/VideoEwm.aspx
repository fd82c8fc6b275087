<%@ Page Language="C#" Inherits="UI.Admin.Case.VideoEwm" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>二维码</title></head>
<body><img src="<%= QrCode %>" alt="二维码" /></body>
</html>
