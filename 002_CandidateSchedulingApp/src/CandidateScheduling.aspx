<%@ Page Language="C#" AutoEventWireup="false" Inherits="CandidateSchedulingApp.CandidateScheduling" %>
<html>
<head><title>Interview Scheduling</title></head>
<body>
	<form id="frmScheduling" method="post" runat="server">
		<h2><asp:Label id="Label1" runat="server" Text="Interview scheduling" /></h2>
		<p><asp:Label id="Label2" runat="server" Text="Candidate:" /> <asp:Label id="candidateNameLabel" runat="server" /></p>
		<p><asp:Label id="Label3" runat="server" Text="Group:" /> <asp:Label id="candidateGroupLabel" runat="server" /></p>
		<p><asp:Label id="Label4" runat="server" Text="Please pick the day you wish to interview on:" /></p>
		<asp:Calendar id="interviewCalendar" runat="server" />
		<p><asp:Label id="Label5" runat="server" Text="Then submit your choice." /></p>
		<p><asp:Button id="submitBtn" runat="server" Text="Submit" /> <asp:Label id="Label6" runat="server" /></p>
	</form>
</body>
</html>
