namespace CandidateSchedulingApp.Hws
{
	using System.Xml.Serialization;
	using System.Web.Services;
	using System.Web.Services.Protocols;
	
	/// <remarks/>
	[XmlTypeAttribute(Namespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice")]
	public class FactStoreGroup {
		
		/// <remarks/>
		public string ID;
		
		/// <remarks/>
		public string Name;
		
		/// <remarks/>
		public int[] ActorIndices;
	}
	
	/// <remarks/>
	[XmlTypeAttribute(Namespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice")]
	public class ParameterActorGrouping {
		
		/// <remarks/>
		public int[] ActorIndices;
		
		/// <remarks/>
		public FactStoreGroup[] Groups;
	}
	
	/// <remarks/>
	[XmlTypeAttribute(Namespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice")]
	public class Actor {

		/// <remarks/>
		public string Name;
		
		/// <remarks/>
		public string FriendlyName;
	}

	
	/// <remarks/>
	[XmlTypeAttribute(Namespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice")]
	public class Actors {
		
		/// <remarks/>
		public ParameterActorGrouping GlobalActorGroup;
		
		/// <remarks/>
		public Actor[] ActorList;
	}
}
