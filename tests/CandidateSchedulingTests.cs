using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using InterviewWebApp.Hws;
using Xunit;

/// <summary>
/// 002 over HTTP against the host and the workflow service stand-in; the candidate's task is made
/// the way the process makes it, by sending the "Schedule Interview With Candidate" step through
/// 007's e-mail page.
/// </summary>
public class CandidateSchedulingTests
{
	const string Email = "jane.doe@example.com";
	const string Page = "http://localhost/CandidateSchedulingApp/CandidateScheduling.aspx?FlowId=" + InterviewWebAppTests.Flow + "&email=" + Email;
	readonly Browser browser = new Browser();
	readonly Guid task;

	public CandidateSchedulingTests()
	{
		var email = new Browser();
		email.Get("http://localhost/InterviewWebApp/ActivateEmailAction.aspx?FlowId=" + InterviewWebAppTests.Flow + "&PrevTaskId=" + InterviewWebAppTests.PrevTask
			+ "&ActivityModelId=" + InterviewWebAppTests.Model + "&ActivationBlockId=0f10a000-0000-4000-8000-000000000013");
		email.Click("sendBtn");
		task = InterviewWebAppTests.TasksFor(Email).Last().TaskID;
		browser.Get(Page);
	}

	/// <summary>Clicks a day of the month the calendar shows, then Submit.</summary>
	void PickAndSubmit(DateTime day)
	{
		// the calendar posts the day as its count from 1 January 2000
		browser.PostBack("interviewCalendar", new Dictionary<string, string> { { "__EVENTARGUMENT", (day - new DateTime(2000, 1, 1)).Days.ToString() } });
		browser.Click("submitBtn");
	}

	[Fact]
	public void ShowsTheCandidateAndGroup()
	{
		Assert.Equal("Jane Doe", browser.Text("candidateNameLabel"));
		Assert.Equal("Design", browser.Text("candidateGroupLabel"));
	}

	[Fact]
	public void ChosenDayCompletesTheCandidatesTask()
	{
		DateTime day = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 14);
		PickAndSubmit(day);
		Assert.Contains("<h2>Response successfully recorded</h2>", browser.Html);
		XmlDocument message = InterviewWebAppTests.Message(task);
		Assert.Equal("Completed", message.SelectSingleNode("//HwsSection/TaskStatus").InnerText);
		Assert.StartsWith("Candidate Jane Doe has chosen " + day.Month + "/14/" + day.Year + " as the day", message.SelectSingleNode("//ActionSection/MessageBody").InnerText);
		Assert.Equal(Email, InterviewWebAppTests.TasksFor(Email).Last().Responses.Single().Responder);
	}

	[Fact]
	public void TaskAnsweredElsewhereShowsTheError()
	{
		XmlDocument message = InterviewWebAppTests.Message(task);
		message.SelectSingleNode("//HwsSection/TaskStatus").InnerText = "Completed";
		InterviewWebAppTests.Hws.SendTaskResponse(message.OuterXml, null);

		PickAndSubmit(new DateTime(DateTime.Today.Year, DateTime.Today.Month, 15));
		Assert.Contains("<h2 class=\"error\">An error occurred sneding your response to the server.</h2>", browser.Html);
	}
}
