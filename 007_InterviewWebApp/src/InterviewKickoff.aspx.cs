/*
 * Starts a candidate evaluation by filling in the activity-model parameters and adding them to the
 * flow as an activation block. The list handlers collect approver names, and selecting a row
 * copies it into the edit box for removal. StartBtn_Click fetches both parameter documents and
 * fills in approvers, issue text, summary targets, decision targets and subjects. It then reads
 * instance ids from the previous task's message and adds the block. _FlowId, _ActModelId,
 * _ActBlockId and _PrevTaskId must be set first.
 */
namespace InterviewWebApp
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Xml;
	using System.Xml.Serialization;

	public partial class InterviewKickoff : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label candidateName;
		protected
            System.Web.UI.WebControls.ListBox regularList;
		protected System.Web.UI.WebControls.TextBox regularEdit;
		protected System.Web.UI.WebControls.Button AddBtn;
		protected
            System.Web.UI.WebControls.Button RemoveBtn;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.TextBox AAEdit;
		protected
            System.Web.UI.WebControls.Button StartBtn;
		protected System.Web.UI.WebControls.Label Label1;

		private Hws.HwsService _HwsService;

		protected System.Guid _FlowId = Guid.Empty;
		protected System.Guid _ActModelId = Guid.Empty;
		protected System.Guid _ActBlockId = Guid.Empty;
		protected System.Guid _PrevTaskId = Guid.Empty;

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
            this.regularList.SelectedIndexChanged += new EventHandler(this.regularList_SelectedIndexChanged);
            this.AddBtn.Click += new EventHandler(this.AddBtn_Click);
            this.RemoveBtn.Click += new EventHandler(this.RemoveBtn_Click);
            this.StartBtn.Click += new EventHandler(this.StartBtn_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			_HwsService = new Hws.HwsService();

			//the ids come with every request, the click handlers need them too
			_FlowId = new Guid( Request.QueryString["FlowId"] );
			_ActModelId = new Guid( Request.QueryString["ActivityModelId"] );
			_ActBlockId = new Guid( Request.QueryString["ActivationBlockId"] );
			_PrevTaskId = new Guid( Request.QueryString["PrevTaskId"] );

			if( !IsPostBack )
				UpdateCandidateName( _HwsService.GetActivityFlowInfo( _FlowId, Hws.ActivityFlowDetailLevel.ActivityFlowLevel, null ).ActivityFlowProperties );
		}

		private void AddBtn_Click(object sender, System.EventArgs e)
		{
			// Empty input is ignored; duplicates are allowed, and each becomes its own Approver
			// element.
			if( regularEdit.Text.Length > 0 )
				regularList.Items.Add( regularEdit.Text );
		}

		private void DisplayError(string errString)
		{
			// All controls are removed, so only the message is shown.
			Page.Controls.Clear();
			Label errLabel = new Label();
			errLabel.Text = errString;
			Page.Controls.Add(errLabel);
		}

		private void UpdateCandidateName(Hws.ResourceProperty[] flowProperties)
		{
			foreach( Hws.ResourceProperty prop in flowProperties )
				if (String.Compare(prop.Name, "CandidateName", false) == 0)
					candidateName.Text += prop.Value;
		}

		private void RemoveBtn_Click(object sender, System.EventArgs e)
		{
			// Removes by the text in the edit box, not by the selection; selecting a row fills the
			// box, so select then remove deletes the first entry matching that row.
			if( regularList.Items.Contains(new ListItem(regularEdit.Text )) )
				regularList.Items.Remove( regularEdit.Text );
		}

		private void regularList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if( regularList.SelectedIndex >= 0 )
				regularEdit.Text = regularList.Items[ regularList.SelectedIndex ].Text;
		}

		private void StartBtn_Click(object sender, System.EventArgs e)
		{
			//get the activity model param argument for the activity block
			Hws.ActionParameters[] parameters = _HwsService.GetActivityModelParameters( _ActModelId, _ActBlockId, null );

			// Create an XmlDocument that represents the parameters passed in the
			XmlDocument paramsDoc = new XmlDocument();

			//The second parameters argument is the config parameters
			paramsDoc.LoadXml( parameters[1].ParametersDoc );
			
			//get the single node that we need
			XmlNode actionNode = paramsDoc.SelectSingleNode( "//ActionSection" );

			XmlNode approverNode;
			// The relative path "Approver" matches only direct children of ActionSection.
			while( (approverNode = actionNode.SelectSingleNode("Approver")) != null)
				actionNode.RemoveChild( approverNode );

			XmlElement newApproverElm = null;

			foreach( ListItem itm in regularList.Items )
			{
				newApproverElm = paramsDoc.CreateElement( "Approver" );
				newApproverElm.InnerText = itm.Text;
				// Each element is placed right after Issue, so the list ends up reversed. The
				// Issue template then gets {0} as the candidate label text and {1} as a link to
				// this flow's main page.
				actionNode.InsertAfter( newApproverElm, actionNode.SelectSingleNode( "Issue" ) );
			}

			//update the issue
			paramsDoc.SelectSingleNode("//ActionSection/Issue").InnerText =  string.Format( paramsDoc.SelectSingleNode("//ActionSection/Issue").InnerText, candidateName.Text, "http://localhost/InterviewWebApp/InterviewWebApp.aspx?FlowId=" + _FlowId.ToString());

			//set the summary target  - this is the person that started the activation block/evaluation since that's the only person that can modify lower level parameters
			actionNode.SelectSingleNode( "SummaryTarget" ).InnerText = Context.User.Identity.Name;
    
			//update the parameters list
			parameters[1].ParametersDoc = paramsDoc.OuterXml;

			//load the first parameters arg which is the main evaluation
			paramsDoc.LoadXml( parameters[0].ParametersDoc );

			//ApplyDecision Action section - our target, subject and override fields
			XmlNodeList decActs = paramsDoc.SelectSingleNode("//ActionSection").SelectNodes("Decision");
			// A Decision whose Value is True, in any case, holds two ActionSection children: the
			// first with nested Decisions and the second an approval step. Any other Decision has
			// one ActionSection, which gets the signed-in user as Target and a subject formatted
			// with the candidate name and flow link.
			foreach( XmlNode decNode in decActs )
			{
				if(String.Compare( decNode.SelectSingleNode("Value").InnerText, "True", true) == 0 )
				{
					XmlNodeList approvAndFailureAct = decNode.SelectNodes("ActionSection");
					XmlNodeList fails = approvAndFailureAct[0].SelectNodes("Decision");
					foreach( XmlNode fail in fails )
					{
						// Nested decisions notify the signed-in user, with {0} in their subject
						// replaced by the candidate name.
						fail.SelectSingleNode("ActionSection/Target").InnerText = Context.User.Identity.Name;
						fail.SelectSingleNode("ActionSection/Subject").InnerText = string.Format(fail.SelectSingleNode("ActionSection/Subject").InnerText, candidateName.Text );
					}
					// The second ActionSection becomes the next approval: its approver comes from
					// AAEdit, its summary goes to the signed-in user, and its Issue is formatted
					// like the configuration one.
					approvAndFailureAct[1].SelectSingleNode("Approver").InnerText = AAEdit.Text;
					approvAndFailureAct[1].SelectSingleNode("SummaryTarget").InnerText = Context.User.Identity.Name;
					approvAndFailureAct[1].SelectSingleNode("Issue").InnerText = string.Format(approvAndFailureAct[1].SelectSingleNode("Issue").InnerText, candidateName.Text, "http://localhost/InterviewWebApp/InterviewWebApp.aspx?FlowId=" + _FlowId.ToString());
				}
				else
				{
					decNode.SelectSingleNode("ActionSection/Target").InnerText = Context.User.Identity.Name;
					decNode.SelectSingleNode("ActionSection/Subject").InnerText = string.Format(decNode.SelectSingleNode("ActionSection/Subject").InnerText, candidateName.Text, "http://localhost/InterviewWebApp/InterviewWebApp.aspx?FlowId=" + _FlowId.ToString());
				}

			}

			parameters[0].ParametersDoc = paramsDoc.OuterXml;

			//get the prev task msg for the activity block and get the activitymodelinstance id and parent action instance id from it
			XmlDocument prevTaskMsg = new XmlDocument();
			// GetTaskMessage returns XML text, and both ids must be in Guid format or the Guid
			// constructor throws FormatException. These steps sit outside the try block, so their
			// failures are not shown through DisplayError.
			prevTaskMsg.LoadXml( _HwsService.GetTaskMessage( _PrevTaskId, null ) );

			System.Guid amInstanceId = new Guid(prevTaskMsg.SelectSingleNode("//HwsSection/ActivityModelInstanceID").InnerText );
			System.Guid actInstId = new Guid( prevTaskMsg.SelectSingleNode("//HwsSection/ActionInstanceID").InnerText );

			//add the activation block
			try
			{
				//set the action instance titles
				parameters[0].ActionInstanceTitle = parameters[0].Action.StepName;
				parameters[1].ActionInstanceTitle = parameters[1].Action.StepName;

				// The whole two-element array is sent, main evaluation first, under the ids read
				// from the previous task.
				_HwsService.AddActivationBlockToActivityFlow( _FlowId, amInstanceId, actInstId, _PrevTaskId, false, parameters, null );

				//redirect to the main page
				Response.Redirect("InterviewWebApp.aspx?FlowId=" + _FlowId.ToString());
			}
			catch (Exception exc)
			{
				// Any exception from the try block replaces the page with its message.
				DisplayError( exc.Message );
			}
		}
	}
}
