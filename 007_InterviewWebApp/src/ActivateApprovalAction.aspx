<%@ Page Language="C#" AutoEventWireup="false" Inherits="InterviewWebApp.ActivateApprovalAction" %>
<html>
<head><title>Approval</title></head>
<body>
	<form id="frmApproval" method="post" runat="server">
		<h2>Candidate: <asp:Label id="candidateName" runat="server" /></h2>
		<p><asp:Label id="Label1" runat="server" Text="Task:" /> <asp:Label id="taskNameLabel" runat="server" /></p>
		<p><asp:Label id="Label2" runat="server" Text="Description:" /> <asp:Label id="taskDescLabel" runat="server" /></p>
		<p>
			<asp:Label id="Label3" runat="server" Text="Available approvers:" />
			<asp:ListBox id="targetList" runat="server" Rows="6" Width="200px" />
			<asp:Label id="Label4" runat="server" Text="Approvers:" />
			<asp:ListBox id="finalTargetList" runat="server" Rows="6" Width="200px" />
		</p>
		<p>
			<asp:Label id="Label5" runat="server" Text="Approver:" />
			<asp:TextBox id="targetEdit" runat="server" />
			<asp:Button id="AddTargetBtn" runat="server" Text="Add" />
			<asp:Button id="RemoveTargetBtn" runat="server" Text="Remove" />
		</p>
		<p>
			<asp:Label id="Label6" runat="server" Text="Issue:" />
			<asp:TextBox id="issueEdit" runat="server" TextMode="MultiLine" Rows="3" Columns="60" />
		</p>
		<p>
			<asp:CheckBox id="summaryCheck" runat="server" Text="Send a summary to" />
			<asp:TextBox id="summaryUserEdit" runat="server" />
			<asp:TextBox id="Textbox2" runat="server" Visible="False" />
		</p>
		<p><asp:Button id="startBtn" runat="server" Text="Start" /></p>
	</form>
</body>
</html>
