/*
 * Drives the interview web pages over HTTP and reads the results back through the workflow service
 * client. The scheduling tests reuse this client through the public constants, TasksFor, Message
 * and Hws. Pages are opened on fixed flow, previous-task and model ids. Each test then checks the
 * tasks the service now holds for a target, or the XML message of one task. The service's flow
 * outlives each test, so names built from suffix keep one test's targets apart from another's.
 * Counts taken before an action are compared with counts taken after it. NewApprovalTask creates
 * tasks directly through the service, so the response pages can be tested without going through
 * the kickoff page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using InterviewWebApp.Hws;
using Xunit;

/// <summary>
/// 007's pages over HTTP against the running host and the workflow service stand-in, on the flow
/// that the stand-in's data file seeds. The stand-in keeps its state while the host runs, so each
/// test names its own people.
/// </summary>
public class InterviewWebAppTests
{
	/// <summary>
	/// Public so the scheduling tests can open pages and query tasks on the same flow.
	/// </summary>
	public const string Flow = "0f10a000-0000-4000-8000-000000000001";
	public const string PrevTask = "0f10a000-0000-4000-8000-000000000003";
	public const string Model = "0f10a000-0000-4000-8000-000000000010";
	const string App = "http://localhost/InterviewWebApp/";
	/// <summary>
	/// Ends two hex digits short of a full ActivationBlockId. Each test appends its own pair to
	/// finish the id, for example "11" on the kickoff page.
	/// </summary>
	static readonly string Activation = "?FlowId=" + Flow + "&PrevTaskId=" + PrevTask + "&ActivityModelId=" + Model + "&ActivationBlockId=0f10a000-0000-4000-8000-0000000000";
	readonly Browser browser = new Browser();
	/// <summary>
	/// Eight hex characters from a new Guid, one per test instance. They are appended to user names
	/// so that tasks left by earlier tests against the same running service never match TasksFor.
	/// </summary>
	readonly string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
	/// <summary>
	/// Static, so every test here and in the scheduling tests shares one client.
	/// </summary>
	public static readonly HwsService Hws = new HwsService();

	/// <summary>The flow's tasks for this target, oldest first.</summary>
	public static List<Task> TasksFor(string target) =>
		Hws.GetActivityFlowInfo(new Guid(Flow), ActivityFlowDetailLevel.TaskLevel, null).RootActionInstances
			.SelectMany(i => i.Tasks).Where(t => t.Target == target).OrderBy(t => t.TaskTimeStamp).ToList();

	/// <summary>
	/// Fetches a task's message from the service and parses it so tests can query its sections with
	/// XPath.
	/// </summary>
	public static XmlDocument Message(Guid task)
	{
		var doc = new XmlDocument();
		doc.LoadXml(Hws.GetTaskMessage(task, null));
		return doc;
	}

	/// <summary>
	/// Lists the text of each option of the select with the given id, in page order. The first
	/// regex cuts out that select; Singleline lets .*? span lines and stop at the first closing
	/// tag. The second regex takes each option's text, HTML-decoded. A select that is absent gives
	/// an empty match, and so an empty list.
	/// </summary>
	List<string> Options(string list) =>
		System.Text.RegularExpressions.Regex.Matches(System.Text.RegularExpressions.Regex.Match(browser.Html, "<select[^>]*id=\"" + list + "\".*?</select>",
			System.Text.RegularExpressions.RegexOptions.Singleline).Value, "<option[^>]*>([^<]*)</option>").Cast<System.Text.RegularExpressions.Match>()
			.Select(m => System.Web.HttpUtility.HtmlDecode(m.Groups[1].Value)).ToList();

	/// <summary>
	/// True unless the startBtn input carries a disabled attribute. The regex expects name to come
	/// before disabled inside the tag.
	/// </summary>
	bool StartEnabled => !System.Text.RegularExpressions.Regex.IsMatch(browser.Html, "<input[^>]*name=\"startBtn\"[^>]*disabled");

	/// <summary>An approval task for this reviewer, added as a single action under the seeded task.</summary>
	static Guid NewApprovalTask(string reviewer)
	{
		// Takes the parameters of the action type that the action-type test opens and fills its
		// empty Issue and Approver elements by plain text replacement. That only works while the
		// document holds those elements in self-closing form. It then adds one action under the
		// seeded previous task.
		ActionParameters parameters = Hws.GetActionParameters(new Guid("0f10a000-0000-4000-8000-000000000020"), null);
		parameters.ParametersDoc = parameters.ParametersDoc.Replace("<Issue />", "<Issue>Hire Jane Doe?</Issue>").Replace("<Approver />", "<Approver>" + reviewer + "</Approver>");
		Hws.AddActionToActivityFlow(new Guid(Flow), Guid.Empty, new Guid(PrevTask), false, parameters, null);
		// The newest task for the reviewer is taken as the new one; unique reviewer names keep
		// this from picking an older task.
		return TasksFor(reviewer).Last().TaskID;
	}

	[Fact]
	public void KickoffStartsTheReviewWithTheChosenApprovers()
	{
		browser.Get(App + "InterviewKickoff.aspx" + Activation + "11");
		Assert.Equal("Jane Doe", browser.Text("candidateName"));
		string alice = "alice-" + suffix, bob = "bob-" + suffix;
		// Each AddBtn post appends the typed name, and the list keeps the order of the adds.
		browser.Click("AddBtn", 0, new Dictionary<string, string> { { "regularEdit", alice } });
		browser.Click("AddBtn", 0, new Dictionary<string, string> { { "regularEdit", bob } });
		Assert.Equal(new[] { alice, bob }, Options("regularList"));

		// Selecting the first approver posts back and copies that name into the edit box, which
		// RemoveBtn then removes.
		browser.PostBack("regularList", new Dictionary<string, string> { { "regularList", alice }, { "regularEdit", "" } });
		Assert.Contains("value=\"" + alice + "\"", browser.Html);
		browser.Click("RemoveBtn");
		Assert.Equal(new[] { bob }, Options("regularList"));

		// Start answers with a redirect to the flow's page, and the test follows it by hand to
		// check that the page loads.
		browser.Click("StartBtn", 0, new Dictionary<string, string> { { "AAEdit", "carol-" + suffix } });
		Assert.Equal(System.Net.HttpStatusCode.Found, browser.Status);
		Assert.EndsWith("InterviewWebApp.aspx?FlowId=" + Flow, browser.Location);
		browser.Get(new Uri(browser.Url, browser.Location).ToString());
		Assert.Equal(System.Net.HttpStatusCode.OK, browser.Status);
		// The removed approver gets no task. The remaining one gets exactly one task, whose issue
		// text names the candidate and links back to the flow page.
		Assert.Empty(TasksFor(alice));
		string issue = Message(TasksFor(bob).Single().TaskID).SelectSingleNode("//ActionSection/Issue").InnerText;
		Assert.Contains("Jane Doe", issue);
		Assert.Contains("http://localhost/InterviewWebApp/InterviewWebApp.aspx?FlowId=" + Flow, issue);
	}

	[Fact]
	public void ApprovalStartsOnlyWithApprovers()
	{
		browser.Get(App + "ActivateApprovalAction.aspx" + Activation + "12");
		Assert.Equal("Jane Doe", browser.Text("candidateName"));
		Assert.Equal("Technical Review", browser.Text("taskNameLabel"));
		Assert.Contains("design.lead", Options("targetList"));
		// Start stays disabled while the final target list is empty, and becomes disabled again
		// once that list is emptied.
		Assert.False(StartEnabled);

		string reviewer = "dave-" + suffix;
		browser.Click("AddTargetBtn", 0, new Dictionary<string, string> { { "targetEdit", reviewer } });
		Assert.True(StartEnabled);
		// finalTargetList carries the name selected for removal.
		browser.Click("RemoveTargetBtn", 0, new Dictionary<string, string> { { "finalTargetList", reviewer } });
		Assert.Empty(Options("finalTargetList"));
		Assert.False(StartEnabled);

		browser.Click("AddTargetBtn", 0, new Dictionary<string, string> { { "targetEdit", reviewer } });
		browser.Click("startBtn", 0, new Dictionary<string, string> { { "issueEdit", "Please look at Jane's portfolio" } });
		Assert.Equal(System.Net.HttpStatusCode.Found, browser.Status);
		XmlDocument message = Message(TasksFor(reviewer).Single().TaskID);
		Assert.Equal("Please look at Jane's portfolio", message.SelectSingleNode("//ActionSection/Issue").InnerText);
		// The candidate's address reaches the reviewer's task as a payload, read here by its ID.
		Assert.Equal("jane.doe@example.com", message.SelectSingleNode("//Payloads/Payload[@ID='CandidateEmail']").InnerText);
	}

	[Fact]
	public void ApprovalThroughAnActionTypeAddsASingleAction()
	{
		// Opened with an action type instead of a model and activation block, the page describes
		// the action type itself.
		browser.Get(App + "ActivateApprovalAction.aspx?FlowId=" + Flow + "&PrevTaskId=" + PrevTask + "&ActionTypeId=0f10a000-0000-4000-8000-000000000020");
		Assert.Equal("Approval", browser.Text("taskNameLabel"));
		Assert.Equal("Asks the approvers for a yes or no", browser.Text("taskDescLabel"));
		browser.Click("AddTargetBtn", 0, new Dictionary<string, string> { { "targetList", "design.lead" } });
		Assert.Equal(new[] { "design.lead" }, Options("finalTargetList"));

		// Counted beforehand, because design.lead collects tasks from every run against the
		// running service.
		int before = TasksFor("design.lead").Count;
		browser.Click("startBtn", 0, new Dictionary<string, string> { { "issueEdit", "Single " + suffix } });
		// This path answers 200 where the model-based page redirects.
		Assert.Equal(System.Net.HttpStatusCode.OK, browser.Status);
		List<Task> tasks = TasksFor("design.lead");
		Assert.Equal(before + 1, tasks.Count);
		// The new task belongs to a root action instance that carries the action type's title and
		// an empty model instance id, so it was added as a single action rather than through a
		// model.
		ActionInstance instance = Hws.GetActivityFlowInfo(new Guid(Flow), ActivityFlowDetailLevel.TaskLevel, null).RootActionInstances
			.Single(i => i.ActionInstanceID == tasks.Last().ActionInstanceID);
		Assert.Equal("Approval", instance.ActionInstanceTitle);
		Assert.Equal(Guid.Empty, instance.ActivityModelInstanceID);
	}

	[Fact]
	public void EmailToTheCandidateCarriesTheSchedulingLink()
	{
		browser.Get(App + "ActivateEmailAction.aspx" + Activation + "13");
		Assert.Equal("Schedule Interview With Candidate", browser.Text("taskNameLabel"));
		string body = browser.Text("bodyEdit");
		Assert.StartsWith("Dear Jane Doe,", body);
		Assert.Contains("meet the Design team", body);
		// The link carries the candidate's address URL-encoded, with the at sign becoming %40.
		Assert.Contains("http://localhost/CandidateSchedulingApp/CandidateScheduling.aspx?FlowId=" + Flow + "&email=jane.doe%40example.com", body);
		Assert.Equal(new[] { "jane.doe@example.com" }, Options("targetList"));

		string cc1 = "cc1-" + suffix + "@example.com", cc2 = "cc2-" + suffix + "@example.com";
		browser.Click("ccAddBtn", 0, new Dictionary<string, string> { { "ccEdit", cc1 } });
		browser.Click("ccAddBtn", 0, new Dictionary<string, string> { { "ccEdit", cc2 } });
		// Removing cc1 leaves only cc2, which becomes the message's single CCTarget.
		browser.Click("ccRemoveBtn", 0, new Dictionary<string, string> { { "ccList", cc1 } });
		Assert.Equal(new[] { cc2 }, Options("ccList"));

		int before = TasksFor("jane.doe@example.com").Count;
		browser.Click("sendBtn");
		Assert.Equal(System.Net.HttpStatusCode.Found, browser.Status);
		List<Task> tasks = TasksFor("jane.doe@example.com");
		Assert.Equal(before + 1, tasks.Count);
		XmlDocument message = Message(tasks.Last().TaskID);
		Assert.Equal(cc2, message.SelectSingleNode("//ActionSection/CCTarget").InnerText);
		Assert.Contains("Dear Jane Doe,", message.SelectSingleNode("//ActionSection/MessageBody").InnerText);
	}

	[Fact]
	public void ReviewerApprovesAndTheNextSeesTheComment()
	{
		string first = "frank-" + suffix, second = "grace-" + suffix;
		// Both tasks sit on the same flow, so the second reviewer's page can show the first
		// reviewer's answer.
		Guid firstTask = NewApprovalTask(first), secondTask = NewApprovalTask(second);

		browser.Get(App + "RespondToApprovalAction.aspx?FlowId=" + Flow + "&TaskId=" + firstTask);
		Assert.Equal("Jane Doe", browser.Text("candidateName"));
		Assert.Equal("Hire Jane Doe?", browser.Text("issueLabel"));
		// Submitting through the form records a yes with the comment, read back below as the
		// Response and ResponseText properties.
		browser.Click("submitBtn", 0, new Dictionary<string, string> { { "commentsEdit", "Strong portfolio " + suffix } });
		Assert.Contains("<h2>Response successfully recorded</h2>", browser.Html);

		Task answered = TasksFor(first).Single();
		Assert.Equal(TaskStatus.Completed, answered.CurrentStatus);
		ResourceProperty[] properties = answered.Responses.Single().ResponseProperties;
		Assert.Equal("True", properties.Single(p => p.Name == "Response").Value);
		Assert.Equal("Strong portfolio " + suffix, properties.Single(p => p.Name == "ResponseText").Value);

		browser.Get(App + "RespondToApprovalAction.aspx?FlowId=" + Flow + "&TaskId=" + secondTask);
		// Earlier answers are listed with the responder in an h3 and the comment in an h4.
		Assert.Contains("<h3>" + first + " :</h3><h4>Strong portfolio " + suffix + "</h4>", browser.Html);

		// the first task is completed: answering it again fails
		browser.Get(App + "RespondToApprovalAction.aspx?FlowId=" + Flow + "&TaskId=" + firstTask + "&Response=true");
		Assert.Contains("<h2>An error occurred sneding your response to the server.</h2>", browser.Html);
	}

	[Fact]
	public void ResponseInTheLinkIsRecordedAtOnce()
	{
		Guid task = NewApprovalTask("henry-" + suffix);
		// With Response in the query string, the page records the answer on load and shows no
		// form.
		browser.Get(App + "RespondToApprovalAction.aspx?FlowId=" + Flow + "&TaskId=" + task + "&Response=false");
		Assert.Contains("<h2>Response successfully recorded</h2>", browser.Html);
		Assert.DoesNotContain("submitBtn", browser.Html);
		// The message's Response element holds the recorded answer.
		Assert.Equal("False", Message(task).SelectSingleNode("//ActionSection/Response").InnerText);
	}

	[Fact]
	public void AsynchronousPageRenders()
	{
		browser.Get(App + "AsynchronousPage.aspx");
		Assert.Equal(System.Net.HttpStatusCode.OK, browser.Status);
		Assert.Contains("<h2>Interview process</h2>", browser.Html);
	}
}
