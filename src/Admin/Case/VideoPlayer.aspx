<%@ Page Language="C#" Inherits="UI.Admin.Case.VideoPlayer" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width" /><title>录像</title></head>
<body><video src="<%: Path %>" controls style="width:100%"></video></body>
</html>
