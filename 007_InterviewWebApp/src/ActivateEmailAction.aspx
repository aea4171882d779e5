<%@ Page Language="C#" AutoEventWireup="false" Inherits="InterviewWebApp.ActivateEmailAction" %>
<html>
<head><title>E-mail</title></head>
<body>
	<form id="frmEmail" method="post" runat="server">
		<h2>Candidate: <asp:Label id="candidateName" runat="server" /></h2>
		<p><asp:Label id="Label1" runat="server" Text="Task:" /> <asp:Label id="taskNameLabel" runat="server" /></p>
		<p><asp:Label id="Label4" runat="server" Text="Description:" /> <asp:Label id="taskDescLabel" runat="server" /></p>
		<p>
			<asp:Label id="Label2" runat="server" Text="To:" />
			<asp:TextBox id="targetEdit" runat="server" />
			<asp:Button id="addTargetBtn" runat="server" Text="Add To" />
			<asp:Button id="removeBtn" runat="server" Text="Remove To" />
			<asp:ListBox id="targetList" runat="server" Rows="4" Width="240px" />
		</p>
		<p>
			<asp:Label id="Label3" runat="server" Text="CC:" />
			<asp:TextBox id="ccEdit" runat="server" />
			<asp:Button id="ccAddBtn" runat="server" Text="Add CC" />
			<asp:Button id="ccRemoveBtn" runat="server" Text="Remove CC" />
			<asp:ListBox id="ccList" runat="server" Rows="4" Width="240px" />
		</p>
		<p><asp:Label id="Label5" runat="server" Text="Subject:" /> <asp:TextBox id="subjectEdit" runat="server" Columns="60" /></p>
		<p><asp:Label id="Label6" runat="server" Text="Message:" /></p>
		<asp:TextBox id="bodyEdit" runat="server" TextMode="MultiLine" Rows="12" Columns="80" />
		<p><asp:Label id="Label9" runat="server" Text="The message goes to every address in To, with a copy to CC." /></p>
		<p><asp:Label id="Label10" runat="server" /> <asp:Button id="sendBtn" runat="server" Text="Send" /></p>
	</form>
</body>
</html>
