namespace CandidateSchedulingApp.Hws
{
	using System.Xml.Serialization;
	using System.Web.Services;
	using System.Web.Services.Protocols;
	
	/// <remarks/>
	[XmlTypeAttribute(Namespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice")]
	public enum UpdateCacheLevel {
		
		/// <remarks/>
		UpdateCacheLevel_All,
		
		/// <remarks/>
		UpdateCacheLevel_Actions,
		
		/// <remarks/>
		UpdateCacheLevel_ActivityModels,
		
		/// <remarks/>
		UpdateCacheLevel_Constraints,
	}
}
