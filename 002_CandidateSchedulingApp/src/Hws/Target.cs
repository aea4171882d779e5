namespace CandidateSchedulingApp.Hws
{
	using System.Xml.Serialization;
	using System.Web.Services;
	using System.Web.Services.Protocols;

	/// <remarks/>
	[XmlTypeAttribute(Namespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice")]
	public class Target {

		/// <remarks/>
		public string ParameterName;

		/// <remarks/>
		public string InstanceXPath;

		/// <remarks/>
		public int Min;

		/// <remarks/>
		public int Max;
	}
}
