<%@ Page Language="C#" AutoEventWireup="false" Inherits="InterviewWebApp.RespondToApprovalAction" %>
<html>
<head><title>Approval Response</title></head>
<body>
	<form id="frmRespond" method="post" runat="server">
		<h2><asp:Label id="Label1" runat="server" Text="Candidate:" /> <asp:Label id="candidateName" runat="server" /></h2>
		<p><asp:Label id="Label2" runat="server" Text="Issue:" /> <asp:Label id="issueLabel" runat="server" /></p>
		<p><asp:Label id="Label3" runat="server" Text="Comments of the earlier reviewers:" /></p>
		<asp:Panel id="responsePanel" runat="server" />
		<p>
			<asp:RadioButton id="approveRadio" runat="server" GroupName="Decision" Text="Approve" Checked="True" />
			<asp:RadioButton id="disapproveRadio" runat="server" GroupName="Decision" Text="Disapprove" />
		</p>
		<p><asp:Label id="Label4" runat="server" Text="Your comments:" /></p>
		<asp:TextBox id="commentsEdit" runat="server" TextMode="MultiLine" Rows="5" Columns="60" />
		<p><asp:Button id="submitBtn" runat="server" Text="Submit" /></p>
	</form>
</body>
</html>
