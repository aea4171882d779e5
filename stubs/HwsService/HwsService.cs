/*
 * Stand-in for the workflow service (HWS) that the 002 and 007 pages call through the SOAP proxy
 * InterviewWebApp.Hws.HwsService: an ASMX service with the proxy's operation names, SOAP actions,
 * namespace and element names, for the operations the pages use. It keeps flows, action instances
 * and tasks in memory, seeded from hws-data.xml beside it, and reuses 007's Hws types. Adding an
 * action or an activation block creates an action instance per step and a task for each Approver
 * or Target its ActionSection names; a task's message is the step's parameters document with an
 * HwsSection added. An unknown flow or task, or an answer to a completed task, is a SOAP fault.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using InterviewWebApp.Hws;

namespace HwsServiceStub
{
	[WebService(Namespace = Ns)]
	[WebServiceBinding(Name = "HwsServiceSoap", Namespace = Ns)]
	public class HwsService : WebService
	{
		private const string Ns = "http://microsoft.com/Biztalk2004/Hws/Hwsservice";

		private class Flow
		{
			public ActivityFlow Info;
			public List<ActionInstance> Instances = new List<ActionInstance>();
		}

		private static readonly object Sync = new object();
		/// <summary>
		/// Flows, tasks and messages live only in these static dictionaries, so each restart of the
		/// application goes back to the seed in hws-data.xml. Human Workflow Services keeps this
		/// state in its SQL Server database instead.
		/// </summary>
		private static readonly Dictionary<Guid, Flow> Flows = new Dictionary<Guid, Flow>();
		private static readonly Dictionary<Guid, Task> Tasks = new Dictionary<Guid, Task>();
		private static readonly Dictionary<Guid, string> Messages = new Dictionary<Guid, string>();
		private static readonly Dictionary<Guid, ActionParameters> ActionTypes = new Dictionary<Guid, ActionParameters>();
		private static readonly Dictionary<Guid, ActionParameters[]> ActivationBlocks = new Dictionary<Guid, ActionParameters[]>();
		private static readonly List<Actor> Actors = new List<Actor>();

		static HwsService()
		{
			XElement data = XElement.Load(Path.Combine(HttpRuntime.AppDomainAppPath, "hws-data.xml"));
			foreach (XElement flow in data.Elements("ActivityFlow"))
			{
				Flow f = new Flow { Info = new ActivityFlow
				{
					ActivityFlowID = (Guid)flow.Attribute("ID"),
					ActivityFlowDescription = (string)flow.Attribute("Description"),
					Initiator = "",
					StartTimeStamp = DateTime.Now,
					LastModifiedTimeStamp = DateTime.Now,
					ActivityFlowProperties = flow.Elements("Property")
						.Select(p => new ResourceProperty { Name = (string)p.Attribute("Name"), Type = "xs:string", Value = p.Value }).ToArray(),
				} };
				Flows.Add(f.Info.ActivityFlowID, f);
				foreach (XElement instance in flow.Elements("ActionInstance"))
				{
					ActionInstance ai = NewInstance(f, (Guid)instance.Attribute("ActivityModelInstanceID"), Guid.Empty, Guid.Empty, (string)instance.Attribute("Title"), "");
					ai.ActionInstanceID = (Guid)instance.Attribute("ID");
					ai.Tasks = instance.Elements("Task").Select(t => NewTask(ai, (Guid)t.Attribute("ID"), (string)t.Attribute("Target"),
						ParametersDoc(t), (TaskStatus)Enum.Parse(typeof(TaskStatus), (string)t.Attribute("Status")))).ToArray();
				}
			}
			foreach (XElement block in data.Elements("ActivityModel").Elements("ActivationBlock"))
				ActivationBlocks.Add((Guid)block.Attribute("ID"), block.Elements("Action").Select(a => new ActionParameters
				{
					Action = new Activity
					{
						ActivityType = ActivityType.ActivityModel,
						ActionTypeID = (Guid)a.Attribute("ActionTypeID"),
						ActivityModelTypeID = (Guid)block.Parent.Attribute("ID"),
						ActivationBlockID = (Guid)block.Attribute("ID"),
						Name = (string)a.Attribute("Name"),
						StepName = (string)a.Attribute("StepName"),
						StepDescription = (string)a.Attribute("StepDescription"),
					},
					ParametersDoc = ParametersDoc(a),
				}).ToArray());
			foreach (XElement type in data.Elements("ActionType"))
				ActionTypes.Add((Guid)type.Attribute("ID"), new ActionParameters
				{
					Action = new Activity
					{
						ActivityType = ActivityType.Action,
						ActionTypeID = (Guid)type.Attribute("ID"),
						Name = (string)type.Attribute("Name"),
						Description = (string)type.Attribute("Description"),
					},
					ParametersDoc = ParametersDoc(type),
				});
			Actors.AddRange(data.Elements("Actor").Select(a => new Actor { Name = (string)a.Attribute("Name"), FriendlyName = (string)a.Attribute("FriendlyName") }));
		}

		private static string ParametersDoc(XElement owner)
		{
			return owner.Element("Parameters").Elements().First().ToString(SaveOptions.DisableFormatting);
		}

		private static SoapException Fault(string message)
		{
			return new SoapException(message, SoapException.ClientFaultCode);
		}

		private static Flow FindFlow(Guid activityFlowID)
		{
			Flow flow;
			if (!Flows.TryGetValue(activityFlowID, out flow))
				throw Fault("Unknown activity flow " + activityFlowID);
			return flow;
		}

		private static Task FindTask(Guid taskID)
		{
			Task task;
			if (!Tasks.TryGetValue(taskID, out task))
				throw Fault("Unknown task " + taskID);
			return task;
		}

		private static ActionInstance NewInstance(Flow flow, Guid activityModelInstanceID, Guid parentActionInstanceID, Guid parentTaskID, string title, string actingUser)
		{
			ActionInstance instance = new ActionInstance
			{
				ActivityFlowID = flow.Info.ActivityFlowID,
				ActionInstanceID = Guid.NewGuid(),
				PreviousActionInstanceID = parentActionInstanceID,
				PreviousTaskID = parentTaskID,
				ActivityModelInstanceID = activityModelInstanceID,
				ActionInstanceTitle = title,
				Initiator = actingUser,
				Status = ActionStatus.Start,
				StartTime = DateTime.Now,
				Tasks = new Task[0],
				ActionProperties = new ResourceProperty[0],
				ChildActionInstances = new ActionInstance[0],
			};
			flow.Instances.Add(instance);
			flow.Info.LastModifiedTimeStamp = DateTime.Now;
			return instance;
		}

		/// <summary>
		/// A task of the instance for one target; its message is the parameters document with the
		/// HwsSection that names it put first.
		/// </summary>
		private static Task NewTask(ActionInstance instance, Guid taskID, string target, string parametersDoc, TaskStatus status)
		{
			XmlDocument message = new XmlDocument();
			message.LoadXml(parametersDoc);
			XmlElement hws = message.CreateElement("HwsSection");
			foreach (KeyValuePair<string, string> field in new Dictionary<string, string>
			{
				{ "TaskID", taskID.ToString() },
				{ "ActivityFlowID", instance.ActivityFlowID.ToString() },
				{ "ActionInstanceID", instance.ActionInstanceID.ToString() },
				{ "ActivityModelInstanceID", instance.ActivityModelInstanceID.ToString() },
				{ "TaskStatus", status.ToString() },
				{ "TaskProperties", "" },
			})
				hws.AppendChild(message.CreateElement(field.Key)).InnerText = field.Value;
			message.DocumentElement.PrependChild(hws);

			Task task = new Task
			{
				TaskID = taskID,
				Target = target,
				Initiator = instance.Initiator,
				TaskDescription = instance.ActionInstanceTitle,
				ActivityFlowID = instance.ActivityFlowID,
				ActionInstanceID = instance.ActionInstanceID,
				TaskTimeStamp = DateTime.Now,
				CurrentStatus = status,
				Responses = new TaskResponse[0],
				TaskProperties = new ResourceProperty[0],
			};
			Tasks.Add(taskID, task);
			Messages[taskID] = message.OuterXml;
			return task;
		}

		/// <summary>
		/// One action instance for the step, and one task for each Approver or Target that its
		/// ActionSection names.
		/// </summary>
		private static Guid AddAction(Flow flow, Guid activityModelInstanceID, Guid parentActionInstanceID, Guid parentTaskID, ActionParameters parameters, string actingUser)
		{
			ActionInstance instance = NewInstance(flow, activityModelInstanceID, parentActionInstanceID, parentTaskID, parameters.ActionInstanceTitle, actingUser);
			instance.ActionTypeID = parameters.Action.ActionTypeID;
			instance.ActivityModelTypeID = parameters.Action.ActivityModelTypeID;
			instance.Name = parameters.Action.Name;
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(parameters.ParametersDoc);
			XmlNode section = doc.SelectSingleNode("//ActionSection");
			// Tasks are made here, straight from the Approver and Target elements of the
			// ActionSection. In Human Workflow Services, an action runs as a BizTalk
			// orchestration, and that orchestration creates the action's tasks itself.
			instance.Tasks = section.SelectNodes("Approver|Target").Cast<XmlNode>()
				.Where(target => target.InnerText.Length > 0)
				.Select(target => NewTask(instance, Guid.NewGuid(), target.InnerText, parameters.ParametersDoc, TaskStatus.NotStarted))
				.ToArray();
			return instance.ActionInstanceID;
		}

		private static ActionParameters[] Copy(IEnumerable<ActionParameters> parameters)
		{
			return parameters.Select(p => new ActionParameters { Action = p.Action, ParametersDoc = p.ParametersDoc }).ToArray();
		}

		[WebMethod]
		[SoapDocumentMethod(Ns + "/GetActivityFlowInfo", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		[return: XmlElement("ActivityFlowTrackingInfo")]
		public ActivityFlow GetActivityFlowInfo(Guid activityFlowID, ActivityFlowDetailLevel detailLevel, string actingUser)
		{
			lock (Sync)
			{
				ActivityFlow info = FindFlow(activityFlowID).Info;
				return new ActivityFlow
				{
					DetailLevel = detailLevel,
					ActivityFlowID = info.ActivityFlowID,
					ActivityFlowDescription = info.ActivityFlowDescription,
					Status = info.Status,
					Initiator = info.Initiator,
					StartTimeStamp = info.StartTimeStamp,
					LastModifiedTimeStamp = info.LastModifiedTimeStamp,
					ActivityFlowProperties = info.ActivityFlowProperties,
					RootActionInstances = detailLevel == ActivityFlowDetailLevel.ActivityFlowLevel ? null : Flows[activityFlowID].Instances.ToArray(),
				};
			}
		}

		[WebMethod]
		[SoapDocumentMethod(Ns + "/GetTaskMessage", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		[return: XmlElement("TaskMessage")]
		public string GetTaskMessage(Guid taskID, string actingUser)
		{
			lock (Sync)
				return Messages[FindTask(taskID).TaskID];
		}

		/// <summary>
		/// Stores the answered message of the task its HwsSection names, takes the task's status
		/// from it and records the response with the message's task properties.
		/// </summary>
		[WebMethod]
		[SoapDocumentMethod(Ns + "/SendTaskResponse", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public void SendTaskResponse(string taskResponse, string actingUser)
		{
			XmlDocument message = new XmlDocument();
			message.LoadXml(taskResponse);
			lock (Sync)
			{
				Task task = FindTask(new Guid(message.SelectSingleNode("//HwsSection/TaskID").InnerText));
				if (task.CurrentStatus == TaskStatus.Completed)
					throw Fault("Task " + task.TaskID + " is already completed");
				task.CurrentStatus = (TaskStatus)Enum.Parse(typeof(TaskStatus), message.SelectSingleNode("//HwsSection/TaskStatus").InnerText);
				Messages[task.TaskID] = taskResponse;
				TaskResponse response = new TaskResponse
				{
					ResponseTimeStamp = DateTime.Now,
					Status = task.CurrentStatus,
					PercentageComplete = task.CurrentStatus == TaskStatus.Completed ? 100 : 0,
					Responder = string.IsNullOrEmpty(actingUser) ? task.Target : actingUser,
					ResponseProperties = message.SelectNodes("//HwsSection/TaskProperties/Property").Cast<XmlElement>()
						.Select(p => new ResourceProperty { Name = p.GetAttribute("Name"), Type = p.GetAttribute("Type"), Description = p.GetAttribute("Description"), Value = p.InnerText })
						.ToArray(),
				};
				task.Responses = task.Responses.Concat(new[] { response }).ToArray();
			}
		}

		[WebMethod]
		[SoapDocumentMethod(Ns + "/GetActivityModelParameters", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		[return: XmlElement("ActivityModelParameters")]
		public ActionParameters[] GetActivityModelParameters(Guid activityModelTypeID, Guid activationBlockID, string actingUser)
		{
			ActionParameters[] block;
			if (!ActivationBlocks.TryGetValue(activationBlockID, out block) || block[0].Action.ActivityModelTypeID != activityModelTypeID)
				throw Fault("Unknown activation block " + activationBlockID);
			return Copy(block);
		}

		[WebMethod]
		[SoapDocumentMethod(Ns + "/GetActionParameters", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		[return: XmlElement("ActionParameters")]
		public ActionParameters GetActionParameters(Guid actionTypeID, string actingUser)
		{
			ActionParameters parameters;
			if (!ActionTypes.TryGetValue(actionTypeID, out parameters))
				throw Fault("Unknown action type " + actionTypeID);
			return Copy(new[] { parameters })[0];
		}

		[WebMethod]
		[SoapDocumentMethod(Ns + "/GetActionTargetList", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		[return: XmlElement("TargetList")]
		public Actors GetActionTargetList(Guid activityFlowID, Guid actionTypeID, Guid activityModelTypeID, Guid parentActionInstanceID, Guid parentTaskID, string actingUser)
		{
			lock (Sync)
				FindFlow(activityFlowID);
			return new Actors { ActorList = Actors.ToArray() };
		}

		[WebMethod]
		[SoapDocumentMethod(Ns + "/AddActivationBlockToActivityFlow", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		[return: XmlElement("CurrentActivityModelInstanceID")]
		public Guid AddActivationBlockToActivityFlow(Guid activityFlowID, Guid activityModelInstanceID, Guid parentActionInstanceID, Guid parentTaskID, bool isDependentComposition, ActionParameters[] activationBlockParameters, string actingUser)
		{
			lock (Sync)
			{
				Flow flow = FindFlow(activityFlowID);
				if (activityModelInstanceID == Guid.Empty)
					activityModelInstanceID = Guid.NewGuid();
				foreach (ActionParameters parameters in activationBlockParameters)
					AddAction(flow, activityModelInstanceID, parentActionInstanceID, parentTaskID, parameters, actingUser);
				return activityModelInstanceID;
			}
		}

		[WebMethod]
		[SoapDocumentMethod(Ns + "/AddActionToActivityFlow", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		[return: XmlElement("ActionInstanceID")]
		public Guid AddActionToActivityFlow(Guid activityFlowID, Guid parentActionInstanceID, Guid parentTaskID, bool isDependentComposition, ActionParameters actionParameters, string actingUser)
		{
			lock (Sync)
				return AddAction(FindFlow(activityFlowID), Guid.Empty, parentActionInstanceID, parentTaskID, actionParameters, actingUser);
		}
	}
}
