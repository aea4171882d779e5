/*
 * Serves a page where a reviewer answers a hiring approval task held by the workflow service,
 * through the _HwsService proxy. Each answer path fetches the task's XML message by _TaskId and
 * edits it in memory with XPath. ProcessImmediateResponse only writes a Response value taken from
 * the query string. submitBtn_Click uses AddTaskProperties and also records comments, the approval
 * flag and a completed status. Both paths send the whole message back and then replace the page
 * content with a success or failure heading.
 */
using InterviewWebApp.Hws;
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml;

namespace InterviewWebApp
{
    public partial class RespondToApprovalAction : System.Web.UI.Page
    {
        private Guid _FlowId = Guid.Empty;
        private Guid _TaskId = Guid.Empty;
        /// <summary>
        /// Set only by ProcessImmediateResponse from the query string, then written into the
        /// message as "True" or "False".
        /// </summary>
        private bool _Response = false;
        /// <summary>
        /// Service proxy used to fetch the task message and to send the edited message back; every
        /// answer path depends on it.
        /// </summary>
        private HwsService _HwsService;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.RadioButton approveRadio;
        protected System.Web.UI.WebControls.RadioButton disapproveRadio;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.Button submitBtn;
        protected System.Web.UI.WebControls.TextBox commentsEdit;
        protected System.Web.UI.WebControls.Label candidateName;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Label issueLabel;
        protected System.Web.UI.WebControls.Panel responsePanel;

        private void AppendComments(string commenter, string comments)
        {
            // Both the commenter and the comment text are HTML-encoded, so any markup in them
            // shows as plain text inside the headings.
            this.responsePanel.Controls.Add(new LiteralControl("<h3>" + HttpUtility.HtmlEncode(commenter) +
                " :</h3>" +
                "<h4>" + HttpUtility.HtmlEncode(comments) + "</h4>" + "<br>"));
        }

        //This method finds the value associated with the 
        // task property 'CandidateName' in the resource flowProperties
        // updates the global variable candidateName with what it finds
        private void UpdateCandidateName(ResourceProperty[] flowProperties)
        {
            foreach (ResourceProperty property in flowProperties)
            {
                // string.Compare is case-sensitive, so only a property named exactly
                // "CandidateName" matches. Each match is appended to the label's existing text, so
                // duplicates are concatenated, and an empty array leaves the label unchanged.
                if (string.Compare(property.Name, "CandidateName") == 0)
                    this.candidateName.Text += HttpUtility.HtmlEncode(property.Value);
            }
        }

        //This method simply displays a string on the web page
        private void ShowError(string errorMessage)
        {
            // Clearing every page control means the heading becomes the page's only output,
            // replacing the form.
            this.Page.Controls.Clear();
            this.Page.Controls.Add(new LiteralControl(
                "<h2 class=\"error\">" + errorMessage + "</h2>"));
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            this._HwsService = new HwsService();

            // The ids come with every request; the submit handler needs them too.
            this._FlowId = new Guid(this.Request.QueryString["FlowId"]);
            this._TaskId = new Guid(this.Request.QueryString["TaskId"]);

            // A link that already carries the answer is processed at once, and nothing else.
            if (this.Request.QueryString["Response"] != null)
            {
                this.ProcessImmediateResponse();
                return;
            }

            if (!this.IsPostBack)
            {
                XmlDocument taskMessage = new XmlDocument();
                taskMessage.LoadXml(this._HwsService.GetTaskMessage(this._TaskId, null));
                this.issueLabel.Text = HttpUtility.HtmlEncode(taskMessage.SelectSingleNode("//ActionSection/Issue").InnerText);

                ActivityFlow flow = this._HwsService.GetActivityFlowInfo(this._FlowId, ActivityFlowDetailLevel.TaskLevel, null);
                this.UpdateCandidateName(flow.ActivityFlowProperties);

                // The comments of the reviewers who answered before.
                foreach (TaskResponse response in flow.RootActionInstances.SelectMany(instance => instance.Tasks).SelectMany(task => task.Responses))
                    foreach (ResourceProperty property in response.ResponseProperties.Where(property => property.Name == "ResponseText"))
                        this.AppendComments(response.Responder, property.Value);
            }
        }

        //This method executes the users immediate response, and
        // reports back success or failure
        private void ProcessImmediateResponse()
        {
            // A missing parameter gives false, "true" or "false" in any case parses, and any other
            // text throws FormatException before the service is called.
            this._Response =
                Convert.ToBoolean(this.Context.Request.QueryString["Response"]);
            XmlDocument taskMessage = new XmlDocument();
            taskMessage.LoadXml(this._HwsService.GetTaskMessage(this._TaskId, null));
            // Requires a Response element under ActionSection; the value's text is "True" or
            // "False".
            taskMessage.SelectSingleNode(
                "//ActionSection/Response").InnerText = this._Response.ToString();
            // Only the send is guarded. Failures while fetching or parsing the message propagate
            // out of the method.
            try
            {
                this._HwsService.SendTaskResponse(taskMessage.InnerXml, null);
            }
            catch (Exception)
            {
                this.Page.Controls.Clear();
                this.Page.Controls.Add(new LiteralControl(
                    "<h2>An error occurred sneding your response to the server.</h2>"));
                return;
            }
            this.Page.Controls.Clear();
            this.Page.Controls.Add(new LiteralControl(
                "<h2>Response successfully recorded</h2>"));
        }

        /// <summary>
        /// Handlers are attached here, ahead of base.OnInit, so Page_Load is registered before the
        /// page's Load event fires.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Forms Designer.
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

        private void submitBtn_Click(object sender, System.EventArgs e)
        {
            XmlDocument taskMessage = new XmlDocument();
            // The message is fetched again on each click instead of being kept between requests,
            // so edits start from the server's current copy.
            taskMessage.LoadXml(this._HwsService.GetTaskMessage(this._TaskId, null));

            // Add the Task properties Response and ResponseText
            this.AddTaskProperties(taskMessage);

            XmlNode commentsNode = taskMessage.SelectSingleNode("//ActionSection/Comments");
            if (commentsNode != null)
                commentsNode.InnerText = this.commentsEdit.Text;
            else
            {
                // Add comments element to end of action section
                XmlNode comments = taskMessage.CreateElement("Comments");
                comments.InnerText = this.commentsEdit.Text;
                XmlNode actionSection = taskMessage.SelectSingleNode("//ActionSection");
                actionSection.AppendChild(comments);
            }
            XmlNode approveNode = taskMessage.SelectSingleNode("//ActionSection/Approve");
            // Approval is written as "1" or "0" here, while the Response property added above
            // holds "True" or "False".
            if (approveNode != null)
                approveNode.InnerText = Convert.ToString(this.approveRadio.Checked ? 1 : 0);
            else
            {
                // Add approve element after the issue element
                XmlNode approve = taskMessage.CreateElement("Approve");
                approve.InnerText = Convert.ToString(this.approveRadio.Checked ? 1 : 0);
                XmlNode actionSection = taskMessage.SelectSingleNode("//ActionSection");
                // "//Issue" is searched from the document root, not only inside ActionSection. If
                // no Issue node is found, InsertAfter with a null reference puts Approve first
                // among ActionSection's children.
                actionSection.InsertAfter(approve, actionSection.SelectSingleNode("//Issue"));
            }
            // "Completed" matches a TaskStatus member name and is set last, after all answer
            // fields are filled in.
            taskMessage.SelectSingleNode("//HwsSection/TaskStatus").InnerText = "Completed";
            try
            {
                this._HwsService.SendTaskResponse(taskMessage.InnerXml, null);
            }
            catch (Exception)
            {
                this.Page.Controls.Clear();
                this.Page.Controls.Add(new LiteralControl(
                    "<h2>An error occurred sneding your response to the server.</h2>"));
                return;
            }
            this.Page.Controls.Clear();
            this.Page.Controls.Add(new LiteralControl(
                "<h2>Response successfully recorded</h2>"));
        }

        /// <summary>
        /// Adds a "Response" and a "ResponseText" Property element, each with Name, Description and
        /// Type attributes, at the end of TaskProperties. If that section is absent, the message is
        /// left untouched. Existing properties with the same names are not checked, so they could
        /// appear twice.
        /// </summary>
        private void AddTaskProperties(XmlDocument taskMessage)
        {
            XmlNode taskProperties = taskMessage.SelectSingleNode("//HwsSection/TaskProperties");
            if (taskProperties != null)
            {
                XmlElement response = taskMessage.CreateElement("Property");

                // Add name attribute
                XmlAttribute name = taskMessage.CreateAttribute("Name");
                name.Value = "Response";
                response.Attributes.Append(name);

                // Add description attribute
                XmlAttribute description = taskMessage.CreateAttribute("Description");
                description.Value = "Boolean response to the task.";
                response.Attributes.Append(description);

                // Add type attribute
                XmlAttribute type = taskMessage.CreateAttribute("Type");
                type.Value = "xs:boolean";
                response.Attributes.Append(type);

                // Set contents
                response.InnerText = this.approveRadio.Checked.ToString();

                // Append to TaskProperties section
                taskProperties.AppendChild(response);

                // Now do the same for ResponseText
                XmlElement responseText = taskMessage.CreateElement("Property");

                // Add name attribute
                name = taskMessage.CreateAttribute("Name");
                name.Value = "ResponseText";
                responseText.Attributes.Append(name);

                // Add description attribute
                description = taskMessage.CreateAttribute("Description");
                description.Value = "Text of the response.";
                responseText.Attributes.Append(description);

                // Add type attribute
                type = taskMessage.CreateAttribute("Type");
                type.Value = "xs:string";
                responseText.Attributes.Append(type);

                // Set contents
                responseText.InnerText = this.commentsEdit.Text;

                // Append to TaskProperties section
                taskProperties.AppendChild(responseText);
            }
        }
    }
}
