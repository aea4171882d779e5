namespace CandidateSchedulingApp.Hws
{
	using System;
	using System.Diagnostics;
	using System.Xml.Serialization;
	using System.Web.Services;
	using System.Web.Services.Protocols;
	using InterviewWebApp.Hws;
	
	/// <remarks/>
	[XmlTypeAttribute(Namespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice")]
	public class ActionParameters {
		
		/// <remarks/>
		public Activity Action;
		
		/// <remarks/>
		public string XsdDoc;
		
		/// <remarks/>
		public string[] TaskSchemas;
		
		/// <remarks/>
		public Target[] Targets;
		
		/// <remarks/>
		public string ParametersDoc;
		
		/// <remarks/>
		public string ActionInstanceTitle;
		
		/// <remarks/>
		public bool IsOverridable;
	}
}
