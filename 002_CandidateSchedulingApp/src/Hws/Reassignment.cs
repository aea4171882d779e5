namespace CandidateSchedulingApp.Hws
{
	using System;
	using System.Xml.Serialization;
	using System.Web.Services;
	using System.Web.Services.Protocols;
	
	/// <remarks/>
	[XmlTypeAttribute(Namespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice")]
	public class Reassignment {
		
		/// <remarks/>
		public System.Guid PreviousTaskID;
		
		/// <remarks/>
		public System.Guid NextTaskID;
		
		/// <remarks/>
		public System.Guid FirstTaskID;
		
		/// <remarks/>
		public System.Guid LastTaskID;
	}
}
