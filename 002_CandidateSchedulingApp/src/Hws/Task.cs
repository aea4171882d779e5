namespace CandidateSchedulingApp.Hws
{
	using System;
	using System.Xml.Serialization;
	using System.Web.Services;
	using System.Web.Services.Protocols;
	
	/// <remarks/>
	[XmlTypeAttribute(Namespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice")]
	public class Task {

		/// <remarks/>
		public string Initiator;
		
		/// <remarks/>
		public string Target;
		
		/// <remarks/>
		public string TargetXPath;
		
		/// <remarks/>
		public System.Guid TaskID;
		
		/// <remarks/>
		public string TaskDescription;
		
		/// <remarks/>
		public System.Guid ActivityFlowID;
		
		/// <remarks/>
		public System.Guid ActionInstanceID;
		
		/// <remarks/>
		public System.DateTime TaskTimeStamp;
		
		/// <remarks/>
		public TaskStatus CurrentStatus;
		
		/// <remarks/>
		public int CurrentPercentageComplete;
		
		/// <remarks/>
		public TaskResponse[] Responses;
		
		/// <remarks/>
		public string TargetNamespaceUri;
		
		/// <remarks/>
		[XmlArrayItemAttribute(IsNullable=false)]
		public ResourceProperty[] TaskProperties;
		
		/// <remarks/>
		public Reassignment Reassignment;
	}
}
