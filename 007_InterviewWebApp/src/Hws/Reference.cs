namespace InterviewWebApp.Hws {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice")]
    public partial class Reassignment {
        
        public System.Guid PreviousTaskID;
        
        public System.Guid NextTaskID;
        
        public System.Guid FirstTaskID;
        
        public System.Guid LastTaskID;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice")]
    public partial class ResourceProperty {
        
        public string Name;
        
        public string Type;
        
        public string Description;
        
        public string Value;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice")]
    public partial class TaskResponse {
        
        public System.DateTime ResponseTimeStamp;
        
        public TaskStatus Status;
        
        public int PercentageComplete;
        
        public string Responder;
        
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public ResourceProperty[] ResponseProperties;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice")]
    public partial class Task {
        
        public string Initiator;
        
        public string Target;
        
        public string TargetXPath;
        
        public System.Guid TaskID;
        
        public string TaskDescription;
        
        public System.Guid ActivityFlowID;
        
        public System.Guid ActionInstanceID;
        
        public System.DateTime TaskTimeStamp;
        
        public TaskStatus CurrentStatus;
        
        public int CurrentPercentageComplete;
        
        public TaskResponse[] Responses;
        
        public string TargetNamespaceUri;
        
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public ResourceProperty[] TaskProperties;
        
        public Reassignment Reassignment;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice")]
    public partial class ActionInstance {
        
        public System.Guid ActivityFlowID;
        
        public System.Guid ActionTypeID;
        
        public System.Guid ActionInstanceID;
        
        public System.Guid PreviousActionInstanceID;
        
        public System.Guid PreviousTaskID;
        
        public System.Guid ActivityModelTypeID;
        
        public int ActivityModelIndex;
        
        public System.Guid ActivityModelInstanceID;
        
        public string Name;
        
        public string ActivityModelName;
        
        public string ActionInstanceTitle;
        
        public string Initiator;
        
        public bool IsDependent;
        
        public ActionStatus Status;
        
        public System.DateTime StartTime;
        
        public System.DateTime EndTime;
        
        public Task[] Tasks;
        
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public ResourceProperty[] ActionProperties;
        
        public ActionInstance[] ChildActionInstances;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice")]
    public partial class ActivityFlowStat {
        
        public ActivityFlowDetailLevel DetailLevel;
        
        public int ActionInstanceCount;
        
        public int AdHocActionInstanceCount;
        
        public int ActivityModelCount;
        
        public string LastActionName;
        
        public string LastActionInitiator;
        
        public string[] LastActionTargets;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice")]
    public partial class ActivityFlow {
        
        public ActivityFlowDetailLevel DetailLevel;
        
        public ActivityFlowStat StatInfo;
        
        public System.Guid ActivityFlowID;
        
        public string ActivityFlowDescription;
        
        public ActivityFlowStatus Status;
        
        public ActionInstance[] RootActionInstances;
        
        public string Initiator;
        
        public string[] Owners;
        
        public bool AllIgnoring;
        
        public System.DateTime StartTimeStamp;
        
        public System.DateTime LastModifiedTimeStamp;
        
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public ResourceProperty[] ActivityFlowProperties;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice")]
    public partial class Actor {
        
        public string Name;
        
        public string FriendlyName;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice")]
    public partial class FactStoreGroup {
        
        public string ID;
        
        public string Name;
        
        public int[] ActorIndices;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice")]
    public partial class ParameterActorGrouping {
        
        public int[] ActorIndices;
        
        public FactStoreGroup[] Groups;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice")]
    public partial class Actors {
        
        public ParameterActorGrouping GlobalActorGroup;
        
        public Actor[] ActorList;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice")]
    public partial class Target {
        
        public string ParameterName;
        
        public string InstanceXPath;
        
        public int Min;
        
        public int Max;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice")]
    public partial class ActionParameters {
        
        public Activity Action;
        
        public string XsdDoc;
        
        public string[] TaskSchemas;
        
        public Target[] Targets;
        
        public string ParametersDoc;
        
        public string ActionInstanceTitle;
        
        public bool IsOverridable;
    }
}
