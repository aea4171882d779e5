namespace CandidateSchedulingApp.Hws
{
	using System.Xml.Serialization;
	using System.Web.Services;
	using System.Web.Services.Protocols;
	
	/// <remarks/>
	[XmlTypeAttribute(Namespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice")]
	public enum ActivityFlowDetailLevel {
		
		/// <remarks/>
		ActivityFlowLevel,
		
		/// <remarks/>
		ActionInstanceLevel,
		
		/// <remarks/>
		TaskLevel,
	}
}
