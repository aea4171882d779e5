/*
 * Collects approver names for an approval step and hands the step to the workflow service. The add
 * and remove handlers fill finalTargetList and enable startBtn only while it has entries.
 * startBtn_Click loads _Parameters[0].ParametersDoc, replaces its Approver elements with the list,
 * writes Issue and, when checked, SummaryTarget, and copies in the Payload elements of taskXml
 * through AddPayloadInformation. It then stores the text back, and _AMActivation chooses between
 * adding an activation block and adding a single action, using the ids held in the fields.
 */
namespace InterviewWebApp
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Xml;
	using System.Xml.Serialization;

	public partial class ActivateApprovalAction : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label candidateName;
		/// <summary>
		/// Service proxy that startBtn_Click uses for both ways of adding the step.
		/// </summary>
		private Hws.HwsService _HwsService;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label taskNameLabel;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label taskDescLabel;
		/// <summary>
		/// Chosen approvers; each entry becomes one Approver element, and the entry count decides
		/// whether startBtn is enabled.
		/// </summary>
		protected System.Web.UI.WebControls.ListBox finalTargetList;
		protected System.Web.UI.WebControls.TextBox targetEdit;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.ListBox targetList;
		protected
            System.Web.UI.WebControls.Button AddTargetBtn;
		protected System.Web.UI.WebControls.Button RemoveTargetBtn;
		protected System.Web.UI.WebControls.CheckBox summaryCheck;
		protected System.Web.UI.WebControls.TextBox summaryUserEdit;
		protected System.Web.UI.WebControls.TextBox Textbox2;
		protected System.Web.UI.WebControls.Button startBtn;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.TextBox issueEdit;


		#region protected variables

		//Activity Flow Id
		protected System.Guid _FlowId = Guid.Empty;
		
		//Task Id for the task that triggered the EH this Page is being displayed for
		protected System.Guid _PrevTaskId = Guid.Empty;

		//Activation block Id
		protected System.Guid _ActivationBlockId = Guid.Empty;

		//ActivityModelId
		protected System.Guid _ActivityModelId = Guid.Empty;

		//parameters 
		protected Hws.ActionParameters[] _Parameters = new Hws.ActionParameters[1];

		//task xml
		private XmlDocument taskXml = new XmlDocument();

		//ActivityModelInstance and parent ActionInstance Ids
		protected System.Guid _ActivityModelInstanceId = Guid.Empty, _ParentActionInstanceId = Guid.Empty;

		//flags for the activity scheme
		protected bool _AMActivation = true;
		#endregion

		private void DisplayMessage(string message)
		{
		}
		/// <summary>
		/// Appends the Value of every property whose Name is exactly CandidateName, compared
		/// case-sensitively, to the label; calling it twice shows the name twice.
		/// </summary>
		private void UpdateCandidateName(Hws.ResourceProperty[] flowProperties)
		{
			foreach( Hws.ResourceProperty prop in flowProperties )
				if (String.Compare(prop.Name, "CandidateName", false) == 0)
					candidateName.Text += prop.Value;
		}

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
            this.AddTargetBtn.Click += new EventHandler(this.AddTargetBtn_Click);
            this.RemoveTargetBtn.Click += new EventHandler(this.RemoveTargetBtn_Click);
            this.startBtn.Click += new EventHandler(this.startBtn_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			_HwsService = new Hws.HwsService();

			//the ids come with every request, the click handlers need them too
			_FlowId = new Guid( Request.QueryString["FlowId"] );
			_PrevTaskId = new Guid( Request.QueryString["PrevTaskId"] );
			_AMActivation = Request.QueryString["ActivityModelId"] != null;

			//the previous task's message holds the instance ids and the payloads
			taskXml.LoadXml( _HwsService.GetTaskMessage( _PrevTaskId, null ) );
			_ActivityModelInstanceId = new Guid( taskXml.SelectSingleNode("//HwsSection/ActivityModelInstanceID").InnerText );
			_ParentActionInstanceId = new Guid( taskXml.SelectSingleNode("//HwsSection/ActionInstanceID").InnerText );

			if (_AMActivation)
			{
				_ActivityModelId = new Guid( Request.QueryString["ActivityModelId"] );
				_ActivationBlockId = new Guid( Request.QueryString["ActivationBlockId"] );
				_Parameters = _HwsService.GetActivityModelParameters( _ActivityModelId, _ActivationBlockId, null );
			}
			else
				_Parameters[0] = _HwsService.GetActionParameters( new Guid( Request.QueryString["ActionTypeId"] ), null );

			if( !IsPostBack )
			{
				UpdateCandidateName( _HwsService.GetActivityFlowInfo( _FlowId, Hws.ActivityFlowDetailLevel.ActivityFlowLevel, null ).ActivityFlowProperties );
				taskNameLabel.Text = _AMActivation ? _Parameters[0].Action.StepName : _Parameters[0].Action.Name;
				taskDescLabel.Text = _AMActivation ? _Parameters[0].Action.StepDescription : _Parameters[0].Action.Description;

				//the people the service allows as approvers
				Hws.Actors actors = _HwsService.GetActionTargetList( _FlowId, _Parameters[0].Action.ActionTypeID, _ActivityModelId, _ParentActionInstanceId, _PrevTaskId, null );
				foreach( Hws.Actor actor in actors.ActorList )
					targetList.Items.Add( new ListItem( actor.Name ) );

				// Start stays off until an approver is added.
				startBtn.Enabled = false;
			}
		}

        private void AddTargetBtn_Click(object sender, System.EventArgs e)
		{
            // Typed text wins over the selection, so the list selection is ignored whenever
            // targetEdit is not empty. Duplicates are not checked, so one name can become two
            // Approver elements.
            if( targetEdit.Text.Length > 0 )
                finalTargetList.Items.Add( new ListItem( targetEdit.Text ) );
            else if( targetList.SelectedItem != null )
                finalTargetList.Items.Add( new ListItem( targetList.SelectedItem.Text ) );
		   
            if( finalTargetList.Items.Count > 0 )
				startBtn.Enabled = true;
		}

		private void RemoveTargetBtn_Click(object sender, System.EventArgs e)
		{
			finalTargetList.Items.Remove( finalTargetList.SelectedItem );
			// Disabling start at zero stops the button from submitting a step with no approvers.
			if( finalTargetList.Items.Count == 0 )
				startBtn.Enabled = false;
		}

		private void startBtn_Click(object sender, System.EventArgs e)
		{
			XmlDocument paramsDoc = new XmlDocument();
			paramsDoc.LoadXml(_Parameters[0].ParametersDoc);
			XmlNode actionNode = paramsDoc.SelectSingleNode("//ActionSection");

			XmlNode approverNode;
			// SelectSingleNode returns one match, so the loop keeps removing Approver nodes until
			// none is left; the leading // searches the whole document.
			while( (approverNode = actionNode.SelectSingleNode("//Approver")) != null)
				actionNode.RemoveChild( approverNode );

			XmlElement newApproverElm = null;

			foreach( ListItem itm in finalTargetList.Items )
			{
				newApproverElm = paramsDoc.CreateElement( "Approver" );
				newApproverElm.InnerText = itm.Text;
				// Every new element goes straight after Issue, so list order is reversed: items A
				// then B end up as Issue, B, A.
				actionNode.InsertAfter( newApproverElm, actionNode.SelectSingleNode( "//Issue" ) );
			}

			//set the Issue text for the approval
			paramsDoc.SelectSingleNode("//ActionSection/Issue").InnerText =  issueEdit.Text ;

			//set the summary target if needed 
			if( summaryCheck.Checked )
				paramsDoc.SelectSingleNode("//ActionSection/SummaryTarget").InnerText = summaryUserEdit.Text;
			
			//update the payload information in the parameters document
			AddPayloadInformation( paramsDoc, taskXml.SelectSingleNode("//Payloads") );

			//update parameters
			_Parameters[0].ParametersDoc = paramsDoc.InnerXml;

			//add in an activation block if we're in the activity model then call AddActivationBlockToActivityFlow
			//if not, simply call AddActionToActivityFlow
			if (_AMActivation)
			{
				// The title is the step name on the activity-model path and the action name
				// otherwise; the block call takes the whole one-element array, while the
				// single-action call takes its only element.
				_Parameters[0].ActionInstanceTitle = _Parameters[0].Action.StepName;
				_HwsService.AddActivationBlockToActivityFlow(_FlowId, _ActivityModelInstanceId, _ParentActionInstanceId, _PrevTaskId, false, _Parameters, null);
			}
			else
			{
				_Parameters[0].ActionInstanceTitle = _Parameters[0].Action.Name;
				// Only the activity-model path redirects afterwards; this path renders the same
				// page again.
				_HwsService.AddActionToActivityFlow(_FlowId, _ParentActionInstanceId, _PrevTaskId, false, _Parameters[0], null);
			}


			//redirect back to the main page after starting a new set of the 
			//activity flow instance
			if(_AMActivation)
				Response.Redirect("InterviewWebApp.aspx?FlowId=" + _FlowId.ToString());
		}

		/// <summary>
		/// Adds all of the payload information from the task message to the parameters doc
		/// </summary>
		/// <param name="parametersDoc"></param>
		/// <param name="payloadsNode"></param>
		private void AddPayloadInformation(XmlDocument parametersDoc, System.Xml.XmlNode payloadsNode)
		{

			// Empties the Payloads element, attributes included, then refills it with copies of
			// every Payload element; a missing Payloads element in either document throws
			// NullReferenceException.
			XmlNode parametersDocPayloads =  parametersDoc.SelectSingleNode("//Payloads");

			//remove all child nodes
			parametersDocPayloads.RemoveAll();

			// The leading // searches the whole document that owns payloadsNode, not only the part
			// beneath it.
			XmlNodeList payloads =  payloadsNode.SelectNodes("//Payload");
			XmlNode payloadNode;
			foreach(XmlNode node in payloads)
			{
				//import the node into the parametersDoc and add it into the Payloads element
				payloadNode = parametersDoc.ImportNode(node, true);
				// ImportNode makes a deep copy owned by parametersDoc, which is needed before a
				// node from taskXml can be appended here.
				parametersDocPayloads.AppendChild(payloadNode);  
			}
		}
	}
}
