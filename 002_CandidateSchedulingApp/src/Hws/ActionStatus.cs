namespace CandidateSchedulingApp.Hws
{
	using System.Xml.Serialization;
	using System.Web.Services;
	using System.Web.Services.Protocols;
	
	/// <remarks/>
	[XmlTypeAttribute(Namespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice")]
	public enum ActionStatus {
		
		/// <remarks/>
		Start,
		
		/// <remarks/>
		PendingSynchronize,
		
		/// <remarks/>
		Finish,
				
		/// <remarks/>
		Abort,
	}
}
