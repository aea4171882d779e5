<%@ Page Language="C#" AutoEventWireup="false" Inherits="InterviewWebApp.InterviewKickoff" %>
<html>
<head><title>Interview Kickoff</title></head>
<body>
	<form id="frmKickoff" method="post" runat="server">
		<h2>Candidate: <asp:Label id="candidateName" runat="server" /></h2>
		<p><asp:Label id="Label1" runat="server" Text="Reviewers of the candidate:" /></p>
		<asp:ListBox id="regularList" runat="server" AutoPostBack="True" Rows="6" Width="240px" />
		<p>
			<asp:Label id="Label2" runat="server" Text="Reviewer:" />
			<asp:TextBox id="regularEdit" runat="server" />
			<asp:Button id="AddBtn" runat="server" Text="Add" />
			<asp:Button id="RemoveBtn" runat="server" Text="Remove" />
		</p>
		<p>
			<asp:Label id="Label3" runat="server" Text="Final approver:" />
			<asp:TextBox id="AAEdit" runat="server" />
		</p>
		<p><asp:Button id="StartBtn" runat="server" Text="Start" /></p>
	</form>
</body>
</html>
