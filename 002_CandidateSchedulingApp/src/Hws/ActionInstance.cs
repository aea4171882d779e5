namespace CandidateSchedulingApp.Hws
{
	using System;
	using System.Xml.Serialization;
	using System.Web.Services;
	using System.Web.Services.Protocols;

	/// <remarks/>
	[XmlTypeAttribute(Namespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice")]
	public class ActionInstance {

		/// <remarks/>
		public System.Guid ActivityFlowID;

		/// <remarks/>
		public System.Guid ActionTypeID;

		/// <remarks/>
		public System.Guid ActionInstanceID;

		/// <remarks/>
		public System.Guid PreviousActionInstanceID;

		/// <remarks/>
		public System.Guid PreviousTaskID;

		/// <remarks/>
		public System.Guid ActivityModelTypeID;

		/// <remarks/>
		public int ActivityModelIndex;

		/// <remarks/>
		public System.Guid ActivityModelInstanceID;

		/// <remarks/>
		public string Name;

		/// <remarks/>
		public string ActivityModelName;

		/// <remarks/>
		public string ActionInstanceTitle;

		/// <remarks/>
		public string Initiator;

		/// <remarks/>
		public bool IsDependent;

		/// <remarks/>
		public ActionStatus Status;

		/// <remarks/>
		public System.DateTime StartTime;

		/// <remarks/>
		public System.DateTime EndTime;

		/// <remarks/>
		public Task[] Tasks;

		/// <remarks/>
		[XmlArrayItemAttribute(IsNullable=false)]
		public ResourceProperty[] ActionProperties;

		/// <remarks/>
		public ActionInstance[] ChildActionInstances;
	}
}
