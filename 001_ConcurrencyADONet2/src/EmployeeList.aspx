<%@ Page Language="C#" AutoEventWireup="false" Inherits="ConcurrencyADONet2.EmployeeList" %>
<html>
<head><title>Employees</title></head>
<body>
	<form id="frmEmployees" method="post" runat="server">
		<asp:DataGrid id="grdEmployees" runat="server" AutoGenerateColumns="False" DataKeyField="EmployeeID">
			<Columns>
				<asp:EditCommandColumn ButtonType="PushButton" EditText="Edit" UpdateText="Update" CancelText="Cancel" />
				<asp:TemplateColumn HeaderText="EmployeeID">
					<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "EmployeeID") %></ItemTemplate>
					<EditItemTemplate><asp:Label id="lblEmployeeID" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "EmployeeID") %>' /></EditItemTemplate>
				</asp:TemplateColumn>
				<asp:TemplateColumn HeaderText="FirstName">
					<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "FirstName") %></ItemTemplate>
					<EditItemTemplate><asp:TextBox id="txtFirstName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "FirstName") %>' /></EditItemTemplate>
				</asp:TemplateColumn>
				<asp:TemplateColumn HeaderText="LastName">
					<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "LastName") %></ItemTemplate>
					<EditItemTemplate><asp:TextBox id="txtLastName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "LastName") %>' /></EditItemTemplate>
				</asp:TemplateColumn>
				<asp:TemplateColumn HeaderText="Title">
					<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "Title") %></ItemTemplate>
					<EditItemTemplate><asp:TextBox id="txtTitle" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "Title") %>' /></EditItemTemplate>
				</asp:TemplateColumn>
				<asp:TemplateColumn HeaderText="BirthDate">
					<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "BirthDate", "{0:yyyy-MM-dd}") %></ItemTemplate>
					<EditItemTemplate><asp:TextBox id="txtBirthDate" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "BirthDate", "{0:yyyy-MM-dd}") %>' /></EditItemTemplate>
				</asp:TemplateColumn>
				<asp:TemplateColumn HeaderText="HireDate">
					<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "HireDate", "{0:yyyy-MM-dd}") %></ItemTemplate>
					<EditItemTemplate><asp:TextBox id="txtHireDate" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "HireDate", "{0:yyyy-MM-dd}") %>' /></EditItemTemplate>
				</asp:TemplateColumn>
				<asp:TemplateColumn HeaderText="Extension">
					<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "Extension") %></ItemTemplate>
					<EditItemTemplate><asp:TextBox id="txtExtension" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "Extension") %>' /></EditItemTemplate>
				</asp:TemplateColumn>
			</Columns>
		</asp:DataGrid>
		<p><asp:Label id="lblMessage" runat="server" /></p>
		<p>
			<asp:RadioButton id="optContinueUpdateOnError" runat="server" GroupName="UpdateMode" Text="ContinueUpdateOnError" Checked="True" />
			<asp:RadioButton id="optRowUpdated" runat="server" GroupName="UpdateMode" Text="RowUpdated" />
		</p>
		<p>
			<asp:Button id="btnSave" runat="server" Text="Save" />
			<asp:Button id="btnReloadFromDB" runat="server" Text="Reload From DB" />
			<asp:Button id="btnCancelChanges" runat="server" Text="Cancel Changes" />
		</p>
		<p><asp:Label id="lblModifiedAll" runat="server" Text="All the edits made in memory" /></p>
		<asp:DataGrid id="grdModifiedAll" runat="server" />
		<p><asp:Label id="lblModifiedOK" runat="server" Text="Edits that were saved" /></p>
		<asp:DataGrid id="grdModifiedOK" runat="server" />
		<p><asp:Label id="lblErroredModifiedOriginal" runat="server" Text="Failed rows: original values" /></p>
		<asp:DataGrid id="grdErroredModifiedOriginal" runat="server" />
		<p><asp:Label id="lblErroredModifiedCurrent" runat="server" Text="Failed rows: edited values" /></p>
		<asp:DataGrid id="grdErroredModifiedCurrent" runat="server" />
		<p><asp:Label id="lblErroredInDB" runat="server" Text="Failed rows: values now in the database" /></p>
		<asp:DataGrid id="grdErroredInDB" runat="server" />
	</form>
</body>
</html>
