namespace CandidateSchedulingApp.Hws
{
	using System;
	using System.Xml.Serialization;
	using System.Web.Services;
	using System.Web.Services.Protocols;

	/// <remarks/>
	[XmlTypeAttribute(Namespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice")]
	public class TaskResponse {

		/// <remarks/>
		public System.DateTime ResponseTimeStamp;

		/// <remarks/>
		public TaskStatus Status;

		/// <remarks/>
		public int PercentageComplete;

		/// <remarks/>
		public string Responder;

		/// <remarks/>
		[XmlArrayItemAttribute(IsNullable=false)]
		public ResourceProperty[] ResponseProperties;
	}
}
