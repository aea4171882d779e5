using System;
using System.Xml.Serialization;

namespace InterviewWebApp.Hws {
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice")]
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

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice")]
    public enum ActivityFlowDetailLevel {
        
        /// <remarks/>
        ActivityFlowLevel,
        
        /// <remarks/>
        ActionInstanceLevel,
        
        /// <remarks/>
        TaskLevel,
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice")]
    public enum ActivityFlowStatus {
        
        /// <remarks/>
        Active,
        
        /// <remarks/>
        InActive,
        
        /// <remarks/>
        Complete,
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice")]
    public enum ActivityType {
        
        /// <remarks/>
        Action,
        
        /// <remarks/>
        ActivityModel,
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice")]
    public enum InterruptLevel {
        
        /// <remarks/>
        ActionInstance,
        
        /// <remarks/>
        ActivityModelInstance,
        
        /// <remarks/>
        ActivityFlow,
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice")]
    public enum InterruptType {
        
        /// <remarks/>
        Abort,
        
        /// <remarks/>
        Rollback,
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice")]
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

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice")]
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
