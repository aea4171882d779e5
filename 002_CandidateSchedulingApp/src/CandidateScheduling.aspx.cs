/*
 * Shows a candidate's name and group, then, on submit, fetches the pending task message from the
 * workflow service. It writes a text naming the calendar's chosen date into that message, marks
 * the task completed and sends it back. The flow ID, task ID and email fields tell both service
 * calls which task to use. After the send, the page is replaced by a single heading, either a
 * confirmation or an error.
 */
namespace CandidateSchedulingApp
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using InterviewWebApp.Hws;
    using System.Xml;

    /// <summary>
    /// Summary description for CandidateScheduling.
    /// </summary>
    public partial class CandidateScheduling : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.Label candidateNameLabel;
        protected System.Web.UI.WebControls.Label candidateGroupLabel;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.WebControls.Button submitBtn;
        protected System.Web.UI.WebControls.Label Label1;

        /// <summary>
        /// These stay Guid.Empty or null until set. The flow ID goes into the link in the composed
        /// text.
        /// </summary>
        Guid _FlowId = Guid.Empty;
        string candidateEmail = null;
        Guid _TaskId = Guid.Empty;

        private HwsService _HwsService;
        protected System.Web.UI.WebControls.Calendar interviewCalendar;

                
        /// <summary>
        /// Matches property names exactly and case-sensitively, ignoring all other names. If a name
        /// repeats, the last value wins.
        /// </summary>
        private void UpdateCandidateAndGroupName(InterviewWebApp.Hws.ResourceProperty[] flowProperties)
        {
            foreach(InterviewWebApp.Hws.ResourceProperty property in flowProperties)
            {
                if(string.Compare(property.Name,"CandidateName") == 0)
                    candidateNameLabel.Text = property.Value;
                if(string.Compare(property.Name, "GroupName") == 0)
                    candidateGroupLabel.Text = property.Value;
            }
        }
        
        private void Page_Load(object sender, System.EventArgs e)
        {
            _HwsService = new HwsService();

            // The link in the candidate's e-mail carries the flow and the candidate's address.
            _FlowId = new Guid(Request.QueryString["FlowId"]);
            candidateEmail = Request.QueryString["email"];

            // The candidate's task is the flow's latest task aimed at that address.
            ActivityFlow flow = _HwsService.GetActivityFlowInfo(_FlowId, ActivityFlowDetailLevel.TaskLevel, candidateEmail);
            DateTime latest = DateTime.MinValue;
            foreach(ActionInstance instance in flow.RootActionInstances)
                foreach(Task task in instance.Tasks)
                    if(task.Target == candidateEmail && task.TaskTimeStamp >= latest)
                    {
                        _TaskId = task.TaskID;
                        latest = task.TaskTimeStamp;
                    }

            if(!IsPostBack)
                UpdateCandidateAndGroupName(flow.ActivityFlowProperties);
        }

        private void submitBtn_Click(object sender, System.EventArgs e)
        {
            XmlDocument responseXml = new XmlDocument();
            // A null resolver stops loading from fetching external resources such as DTDs.
            responseXml.XmlResolver = null;
            responseXml.LoadXml(_HwsService.GetTaskMessage(_TaskId, candidateEmail));
            // An existing body has its text replaced. Otherwise a new Approve element holding the
            // text is added under ActionSection.
            if(responseXml.SelectSingleNode("//ActionSection/MessageBody") != null)
                responseXml.SelectSingleNode("//ActionSection/MessageBody").InnerText = ComposeResponseMessage();
            else
            {
                XmlElement messageBodyEmt = responseXml.CreateElement("Approve");
                messageBodyEmt.InnerText = ComposeResponseMessage();
                XmlNode actionSectionNode = responseXml.SelectSingleNode("//ActionSection");
                // The //Issue path is searched from the document root. If no Issue exists, the
                // reference is null and the element is inserted first among ActionSection's
                // children.
                actionSectionNode.InsertAfter(messageBodyEmt, actionSectionNode.SelectSingleNode("//Issue"));
            }
            // This line throws if the message has no HwsSection/TaskStatus.
            responseXml.SelectSingleNode("//HwsSection/TaskStatus").InnerText = "Completed";
            // Only the send is guarded. Any exception here swaps in the error heading and returns
            // before the confirmation.
            try
            {
                _HwsService.SendTaskResponse(responseXml.InnerXml, candidateEmail);
            }
            catch(Exception)
            {
                ShowError("An error occurred sneding your response to the server.");
                return;
            }
            this.Page.Controls.Clear();
            this.Page.Controls.Add(new LiteralControl("<h2>Response successfully recorded</h2>"));
        }
        
        private void ShowError(string errorMessage)
        {
            // Clearing all controls drops the form, so only the heading renders.
            this.Page.Controls.Clear();
            this.Page.Controls.Add(new LiteralControl("<h2 class=\"error\">" + errorMessage + "</h2>"));
        }

        /// <summary>
        /// If no date was picked, SelectedDate is DateTime.MinValue and that date is printed.
        /// </summary>
        private string ComposeResponseMessage()
        {
            return "Candidate " + candidateNameLabel.Text + " has chosen " + interviewCalendar.SelectedDate.ToShortDateString() + " as the day they wish to interview on.\n\n" +
                "Please visit the Interview Process site at http://localhost/InterviewWebApp/InterviewWebApp.aspx?FlowId=" + _FlowId.ToString() + " to continue the process.";
        }

        #region Web Form Designer generated code
        /// <summary>
        /// Handlers are attached before base.OnInit, so they are in place when Load and the click
        /// fire.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }
		
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {    
            this.submitBtn.Click += new System.EventHandler(this.submitBtn_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
