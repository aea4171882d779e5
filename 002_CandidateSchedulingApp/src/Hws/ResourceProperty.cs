namespace CandidateSchedulingApp.Hws
{
	using System;
	using System.ComponentModel;
	using System.Xml.Serialization;
	using System.Web.Services;
	using System.Web.Services.Protocols;
	
	/// <remarks/>
	[XmlTypeAttribute(Namespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice")]
	public class ResourceProperty {

		/// <remarks/>
		public string Name;
		
		/// <remarks/>
		public string Type;
		
		/// <remarks/>
		public string Description;
		
		/// <remarks/>
		public string Value;
	}
}
