namespace CandidateSchedulingApp.Hws
{
	using System.Xml.Serialization;
	using System.Web.Services;
	using System.Web.Services.Protocols;
	
	/// <remarks/>
	[XmlTypeAttribute(Namespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice")]
	public enum TaskStatus {
		
		/// <remarks/>
		NotStarted,
		
		/// <remarks/>
		InProgress,
		
		/// <remarks/>
		Completed,
		
		/// <remarks/>
		Waiting,
		
		/// <remarks/>
		Deferred,
		
		/// <remarks/>
		Accepted,
		
		/// <remarks/>
		Tentative,
		
		/// <remarks/>
		Declined,
		
		/// <remarks/>
		Interrupted,
		
		/// <remarks/>
		Cancelled,
	}
}
