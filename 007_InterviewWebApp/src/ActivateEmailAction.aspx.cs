/*
 * Prepares an e-mail step of the hiring flow and hands it to the workflow service.
 * PopulateEditFields pulls the candidate name, e-mail and group name from the Payload elements of
 * taskXml. It then fills the body and subject from the step's parameters XML, with wording chosen
 * by step name. The add and remove handlers edit the To and CC lists. sendBtn_Click writes the
 * lists, subject, body, summary target and payloads back into _Parameters[0].ParametersDoc, then
 * adds either an activation block or a single action depending on _AMActivation.
 */
namespace InterviewWebApp
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Xml;
	using System.Xml.XPath;
	using System.Xml.Serialization;

	public partial class ActivateEmailAction : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox targetEdit;
		protected System.Web.UI.WebControls.Button addTargetBtn;
		protected System.Web.UI.WebControls.ListBox targetList;
		protected System.Web.UI.WebControls.Button removeBtn;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox ccEdit;
		protected System.Web.UI.WebControls.Button ccAddBtn;
		protected System.Web.UI.WebControls.Button ccRemoveBtn;
		protected System.Web.UI.WebControls.ListBox ccList;
		protected System.Web.UI.WebControls.TextBox bodyEdit;
		protected System.Web.UI.WebControls.Button sendBtn;
		protected System.Web.UI.WebControls.Label Label3;
		/// <summary>
		/// Service proxy used by sendBtn_Click for both ways of adding the step.
		/// </summary>
		private Hws.HwsService _HwsService;
		protected System.Web.UI.WebControls.Label candidateName;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.Label taskDescLabel;
		protected System.Web.UI.WebControls.Label taskNameLabel;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.TextBox subjectEdit;

		#region protected variables
		//Activity Flow Id
		protected System.Guid _FlowId = Guid.Empty;
		
		//Task Id for the task that triggered the EH this Page is being displayed for
		protected System.Guid _PrevTaskId = System.Guid.Empty;

		//Activation block
		protected System.Guid _ActBlockId = Guid.Empty;

		//our activity model's id
		protected System.Guid _ActivityModelId  = Guid.Empty;

		//step id being activated
		protected int _StepId = -1;

		//are we activating from an activity model
		protected bool _AMActivation = true;

		//task xml
		private XmlDocument taskXml = new XmlDocument();

		//ActivityModelInstance and parent ActionInstance Ids
		protected System.Guid _ActivityModelInstanceId = Guid.Empty, _ParentActionInstanceId = Guid.Empty;

		//ActionParameters
		protected Hws.ActionParameters[] _Parameters = new Hws.ActionParameters[1];
		#endregion

		/// <summary>
		/// Populates the text boxes based on the parameters
		/// </summary>
		private void PopulateEditFields()
		{
			//Action parameters
			XmlDocument paramDoc = new XmlDocument();
			// ParametersDoc must hold well-formed XML, or LoadXml throws XmlException.
			paramDoc.LoadXml(_Parameters[0].ParametersDoc);

			//Task message using XPath to select the nodes needed(candidate name, email, group name)
			XmlNodeList nodes = taskXml.SelectNodes("//Payloads/Payload");
			// Each value stays empty when no Payload carries the matching ID, and a later match
			// overwrites an earlier one.
			string candidateName =  "", candidateEmail = "", groupName = "";
			XmlAttribute idAttr;
			foreach( XmlNode node in nodes )
			{
				// Payloads without an ID attribute are skipped, and IDs are compared
				// case-sensitively.
				idAttr = node.Attributes["ID"];
				if( idAttr  != null)
				{
					if( String.Compare(idAttr.Value, "CandidateName") == 0 )
						candidateName = node.InnerText;
					else if( String.Compare(idAttr.Value, "CandidateEmail") == 0 )
						candidateEmail = node.InnerText;
					else if( String.Compare(idAttr.Value, "GroupName") == 0 )
						groupName = node.InnerText;
				}
			}

			//depending on what the step name is, show the message 
			//and subject
			if( String.Compare( _Parameters[0].Action.StepName, "Schedule Interview With Candidate") == 0 )
			{
				bodyEdit.Text = "Dear " + candidateName + ",\n\n";
				// MessageBody is a format string whose {0} becomes the group name: the body "Meet
				// the {0} team." with group Design gives "Meet the Design team." A stray brace in
				// the body makes string.Format throw FormatException.
				bodyEdit.Text += string.Format( paramDoc.SelectSingleNode("//ActionSection/MessageBody").InnerText, groupName);
				bodyEdit.Text += "\n\n";
				// The scheduling link carries the flow id and the candidate's e-mail, URL-encoded, as
				// query values.
				bodyEdit.Text += "http://localhost/CandidateSchedulingApp/CandidateScheduling.aspx?FlowId=" + _FlowId.ToString() + "&email=" + Server.UrlEncode(candidateEmail);
				bodyEdit.Text += "\n\nSincerely,\n\n";
				// The candidate's e-mail is pre-filled as the only recipient; an empty e-mail
				// still adds an empty entry.
				targetList.Items.Add( candidateEmail );
	
			}
			else if( String.Compare( _Parameters[0].Action.StepName, "Schedule Interviews with Group") == 0)
			{
				// Here {0} receives a link to this flow's main page, and {1} receives a block that
				// names the candidate and is followed by a schedule heading.
				bodyEdit.Text = string.Format( paramDoc.SelectSingleNode("//ActionSection/MessageBody").InnerText, "http://localhost/" + Page.ResolveUrl("InterviewWebApp.aspx" )+ "?FlowId=" + _FlowId.ToString(), "\n\nCandidate: " + candidateName + "\n\nInterview Schedule: \n\n" );
			}
			else
				bodyEdit.Text = paramDoc.SelectSingleNode("//ActionSection/MessageBody").InnerText;
			// The subject is always copied verbatim, whatever the step name; a missing Subject
			// element throws NullReferenceException.
			subjectEdit.Text = paramDoc.SelectSingleNode("//ActionSection/Subject").InnerText;
		}

		private void DisplayMessage(string message)
		{
		}

		/// <summary>
		/// Appends every CandidateName property value, compared case-sensitively, to the label, so
		/// repeated calls repeat the name.
		/// </summary>
		private void UpdateCandidateName(Hws.ResourceProperty[] flowProperties)
		{
			foreach( Hws.ResourceProperty prop in flowProperties )
				if (String.Compare(prop.Name, "CandidateName", false) == 0)
					candidateName.Text += prop.Value;
		}

		/// <summary>
		/// Adds all of the payload information from the task message to the parameters doc
		/// </summary>
		/// <param name="parametersDoc"></param>
		/// <param name="payloadsNode"></param>
		private void AddPayloadInformation(XmlDocument parametersDoc, System.Xml.XmlNode payloadsNode)
		{

			// Clears the Payloads element, attributes included, and refills it with deep copies of
			// every Payload element. The leading // searches the whole document that owns
			// payloadsNode.
			XmlNode parametersDocPayloads =  parametersDoc.SelectSingleNode("//Payloads");

			//remove all child nodes
			parametersDocPayloads.RemoveAll();

			XmlNodeList payloads =  payloadsNode.SelectNodes("//Payload");
			XmlNode payloadNode;
			foreach(XmlNode node in payloads)
			{
				//import the node into the parametersDoc and add it into the Payloads element
				payloadNode = parametersDoc.ImportNode(node, true);
				// ImportNode gives the copy to parametersDoc, which is needed before it can be
				// appended here.
				parametersDocPayloads.AppendChild(payloadNode);  
			}
		}

		/// <summary>
		/// Given an Xml document, an element xpath, a preceding element xpath used to determine location, and a list, 
		/// inserts new elements into the document 
		/// given the text in the listbox like InnerText elements.
		/// </summary>
		/// <param name="paramsDoc"></param>
		/// <param name="elementXPath"></param>
		/// <param name="precedingElementXPath"></param>
		/// <param name="list"></param>
		private void ClearAndLoadElementsFromList(XmlDocument paramsDoc, string elementXPath, string precedingElementXPath, ListBox list)
		{
			//remove all old nodes
			XmlNode actionNode = paramsDoc.SelectSingleNode("//ActionSection");
			// elementXPath must be "//" plus an element name, because its first two characters are
			// cut off to name the new elements: "//CCTarget" creates CCTarget elements. Old
			// matches are removed one at a time until none remains.
			XmlNode childNode;
			while( (childNode = actionNode.SelectSingleNode(elementXPath)) != null)
				actionNode.RemoveChild( childNode );

			//add the new Target nodes
			XmlElement newTargetElm = null;

			foreach( ListItem itm in list.Items )
			{
				newTargetElm = paramsDoc.CreateElement( elementXPath.Substring(2) );
				newTargetElm.InnerText = itm.Text;
				// Each element goes right after the preceding element, which reverses the list
				// order. If that element is missing, InsertAfter with a null reference puts the
				// new element first in ActionSection.
				actionNode.InsertAfter( newTargetElm, actionNode.SelectSingleNode( precedingElementXPath ) );
			}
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
            this.ccRemoveBtn.Click += new EventHandler(this.ccRemoveBtn_Click);
            this.ccAddBtn.Click += new EventHandler(this.ccAddBtn_Click);
            this.addTargetBtn.Click += new EventHandler(this.addTargetBtn_Click);
            this.removeBtn.Click += new EventHandler(this.removeBtn_Click);
            this.sendBtn.Click += new EventHandler(this.sendBtn_Click);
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
				_ActBlockId = new Guid( Request.QueryString["ActivationBlockId"] );
				_Parameters = _HwsService.GetActivityModelParameters( _ActivityModelId, _ActBlockId, null );
			}
			else
				_Parameters[0] = _HwsService.GetActionParameters( new Guid( Request.QueryString["ActionTypeId"] ), null );

			if( !IsPostBack )
			{
				UpdateCandidateName( _HwsService.GetActivityFlowInfo( _FlowId, Hws.ActivityFlowDetailLevel.ActivityFlowLevel, null ).ActivityFlowProperties );
				taskNameLabel.Text = _AMActivation ? _Parameters[0].Action.StepName : _Parameters[0].Action.Name;
				taskDescLabel.Text = _AMActivation ? _Parameters[0].Action.StepDescription : _Parameters[0].Action.Description;
				PopulateEditFields();
			}
		}

        private void addTargetBtn_Click(object sender, System.EventArgs e)
		{
			if( targetEdit.Text.Length > 0 )
			{	
				// The box is cleared after adding so the next address can be typed; empty input
				// adds nothing, and duplicates are allowed.
				targetList.Items.Add( targetEdit.Text );
				targetEdit.Text = "";
			}	
		}

		private void removeBtn_Click(object sender, System.EventArgs e)
		{
			// Nothing is removed when no row is selected.
			if( targetList.SelectedIndex != -1 )
				targetList.Items.Remove( targetList.Items[ targetList.SelectedIndex ] );
		}

		private void ccAddBtn_Click(object sender, System.EventArgs e)
		{
			if( ccEdit.Text.Length > 0 )
			{	
				ccList.Items.Add( ccEdit.Text );
				ccEdit.Text = "";
			}	
		}

		private void ccRemoveBtn_Click(object sender, System.EventArgs e)
		{
			if( ccList.SelectedIndex != -1 )
				ccList.Items.Remove( ccList.Items[ ccList.SelectedIndex ] );
		}

		private void sendBtn_Click(object sender, System.EventArgs e)
		{
			XmlDocument paramsDoc = new XmlDocument();
			paramsDoc.LoadXml( _Parameters[0].ParametersDoc );
			
			//remove all elements in the ActionSection of type CCTarget and load them from the ccList
			ClearAndLoadElementsFromList( paramsDoc, "//CCTarget", "//TranslateCCTargets", ccList );
			// Each list replaces all elements of its kind, placed after TranslateCCTargets and
			// TranslateTargets respectively; an empty list leaves none.
			ClearAndLoadElementsFromList( paramsDoc, "//Target", "//TranslateTargets", targetList );

			//set the subject
			paramsDoc.SelectSingleNode("//ActionSection/Subject").InnerText = subjectEdit.Text;

			//set the body text
			paramsDoc.SelectSingleNode("//ActionSection/MessageBody").InnerText = bodyEdit.Text;
			
			//set the summary target if the action step name isn't "Reject Candidate" 
			//otherwise the user doing the session shouldn't be the summary target
			if( String.Compare( _Parameters[0].Action.StepName, "Reject Candidate" ) != 0)
				paramsDoc.SelectSingleNode("//ActionSection/SummaryTarget").InnerText = Context.User.Identity.Name;

			//update the payload information in the parameters document
			AddPayloadInformation( paramsDoc, taskXml.SelectSingleNode("//Payloads") );

			//update parameters
			_Parameters[0].ParametersDoc = paramsDoc.InnerXml;
			
			//add in an activation block if we're in the activity model then call AddActivationBlockToActivityFlow
			//if not, simply call AddActionToActivityFlow
			if (_AMActivation)
			{
				// On the activity-model path the title is the step name and the whole array goes
				// to the block call. Otherwise the action name is the title and only the first
				// element is sent.
				_Parameters[0].ActionInstanceTitle = _Parameters[0].Action.StepName;
				_HwsService.AddActivationBlockToActivityFlow(_FlowId, _ActivityModelInstanceId, _ParentActionInstanceId, _PrevTaskId, false, _Parameters, null);
			}
			else
			{
				// Only the activity-model path redirects; this path renders the page again after
				// the post-back.
				_Parameters[0].ActionInstanceTitle = _Parameters[0].Action.Name;
				_HwsService.AddActionToActivityFlow(_FlowId, _ParentActionInstanceId, _PrevTaskId, false, _Parameters[0], null);
			}

			//redirect back to the main page after starting a new set of the 
			//activity flow instance
			if(_AMActivation)
				Response.Redirect( Page.ResolveUrl("InterviewWebApp.aspx?FlowId=" + _FlowId.ToString()) );
		}
		
	}
}
