namespace CandidateSchedulingApp.Hws
{
	using System;
	using System.Xml.Serialization;
	using System.Web.Services;
	using System.Web.Services.Protocols;
	
	/// <remarks/>
	[XmlTypeAttribute(Namespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice")]
	public class ActivityFlowStat {
		
		/// <remarks/>
		public ActivityFlowDetailLevel DetailLevel;
		
		/// <remarks/>
		public int ActionInstanceCount;
		
		/// <remarks/>
		public int AdHocActionInstanceCount;
		
		/// <remarks/>
		public int ActivityModelCount;
		
		/// <remarks/>
		public string LastActionName;

		/// <remarks/>
		public string LastActionInitiator;
		
		/// <remarks/>
		public string[] LastActionTargets;
	}
	
	/// <remarks/>
	[XmlTypeAttribute(Namespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice")]
	public class ActivityFlow {
		
		/// <remarks/>
		public ActivityFlowDetailLevel DetailLevel;
		
		/// <remarks/>
		public ActivityFlowStat StatInfo;
		
		/// <remarks/>
		public System.Guid ActivityFlowID;
		
		/// <remarks/>
		public string ActivityFlowDescription;
		
		/// <remarks/>
		public ActivityFlowStatus Status;
		
		/// <remarks/>
		public ActionInstance[] RootActionInstances;
		
		/// <remarks/>
		public string Initiator;
		
		/// <remarks/>
		public string[] Owners;
		
		/// <remarks/>
		public bool AllIgnoring;
		
		/// <remarks/>
		public System.DateTime StartTimeStamp;
		
		/// <remarks/>
		public System.DateTime LastModifiedTimeStamp;
		
		/// <remarks/>
		[XmlArrayItemAttribute(IsNullable=false)]
		public ResourceProperty[] ActivityFlowProperties;
	}
}
