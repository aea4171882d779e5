<%@ Page Language="C#" AutoEventWireup="false" Inherits="InterviewWebApp.AsyncPage" %>
<html>
<head><title>Asynchronous Page</title></head>
<body>
	<form id="frmAsync" method="post" runat="server">
		<h2>Interview process</h2>
		<p>This page has no behaviour of its own.</p>
	</form>
</body>
</html>
