<%@ Page Language="C#" %>
<html>
<head><title>Interview Process</title></head>
<body>
	<h2>Interview Process</h2>
</body>
</html>
