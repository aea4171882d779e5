/*
 * Wraps each operation of a SOAP web service in three client methods, a blocking call plus a
 * Begin/End pair, and routes all of them through the SoapHttpClientProtocol base class. Each
 * method puts its arguments into an object array in declaration order and passes it, with the
 * operation name, to Invoke or BeginInvoke. It then casts the first element of the returned array
 * to the declared result type. The constructor sets the endpoint URL that every later call reads.
 * Activity, TaskFilter and ActivityFlowFilter are plain field bags that XmlSerializer maps to and
 * from the service's XML in one shared namespace.
 */
namespace InterviewWebApp.Hws {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Client proxy for the service's SOAP binding; DebuggerStepThrough makes the debugger step
    /// over these thin wrappers instead of into them. The binding namespace recurs in every method
    /// attribute and data type, and elements are matched by namespace as well as name, so it has to
    /// stay identical in all of those places.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="HwsServiceSoap", Namespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice")]
    public class HwsService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Only the endpoint is set here; timeout, credentials and proxy keep the base class
        /// defaults. A caller that must reach a service on another host assigns Url on the instance
        /// before the first call, because localhost resolves only when the service runs on the same
        /// machine as this client.
        /// </summary>
        public HwsService() {
            this.Url = "http://localhost/HwsService/HwsService.asmx";
        }
        
        /// <summary>
        /// Sends an empty wrapped request and reads the NewActivityFlowID element back as a Guid.
        /// Invoke finds this method's SOAP attributes by the operation name it is given, so the
        /// name string passed to Invoke must equal the C# method name, and the action URI must keep
        /// the same operation name for the server to dispatch it.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://microsoft.com/Biztalk2004/Hws/Hwsservice/GetNewActivityFlowID", RequestNamespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice", ResponseNamespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("NewActivityFlowID")]
        public System.Guid GetNewActivityFlowID() {
            // An empty array rather than null because the operation takes no parameters; its
            // length must equal the parameter count of the method that Invoke finds by name.
            object[] results = this.Invoke("GetNewActivityFlowID", new object[0]);
            // Element zero holds the deserialized return value. A SOAP fault never reaches this
            // cast: Invoke throws a SoapException for it, and a WebException for a transport
            // failure, so callers handle errors around the call itself.
            return ((System.Guid)(results[0]));
        }
        
        /// <summary>
        /// Starts the same request without blocking. The callback runs when the response arrives,
        /// and asyncState is handed back through the IAsyncResult so that a caller with several
        /// calls in flight can tell them apart.
        /// </summary>
        public System.IAsyncResult BeginGetNewActivityFlowID(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetNewActivityFlowID", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// Must receive the IAsyncResult returned by the matching Begin method. It blocks until the
        /// call finishes if it has not yet, and it rethrows any fault or transport error that
        /// happened in the background, so skipping it hides failures.
        /// </summary>
        public System.Guid EndGetNewActivityFlowID(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Guid)(results[0]));
        }
        
        /// <summary>
        /// Each argument becomes a child element of the wrapped request, named after the C#
        /// parameter. Renaming a parameter therefore changes the message on the wire even though
        /// every caller still compiles.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://microsoft.com/Biztalk2004/Hws/Hwsservice/GetActivityList", RequestNamespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice", ResponseNamespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ExecutableActions")]
        public Activity[] GetActivityList(System.Guid activityFlowID, System.Guid parentActionInstanceID, System.Guid parentTaskID, string target, string actingUser) {
            // Invoke pairs values with parameters by position, so this order must follow the
            // signature exactly; swapping the three Guids would still compile and would send each
            // ID under the wrong element name.
            object[] results = this.Invoke("GetActivityList", new object[] {
                        activityFlowID,
                        parentActionInstanceID,
                        parentTaskID,
                        target,
                        actingUser});
            // The array is read from the ExecutableActions elements, and XmlSerializer builds each
            // element as an Activity, filling its fields by element name.
            return ((Activity[])(results[0]));
        }
        
        /// <summary>
        /// Same argument order as the blocking call; the two trailing parameters are not sent to
        /// the server but are consumed by BeginInvoke.
        /// </summary>
        public System.IAsyncResult BeginGetActivityList(System.Guid activityFlowID, System.Guid parentActionInstanceID, System.Guid parentTaskID, string target, string actingUser, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetActivityList", new object[] {
                        activityFlowID,
                        parentActionInstanceID,
                        parentTaskID,
                        target,
                        actingUser}, callback, asyncState);
        }
        
        public Activity[] EndGetActivityList(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Activity[])(results[0]));
        }
        
        /// <summary>
        /// Returns one ActionParameters object for an action type. CheckConstraint and
        /// AddActionToActivityFlow take that same type as input, so a value read here can be filled
        /// in and passed on to them.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://microsoft.com/Biztalk2004/Hws/Hwsservice/GetActionParameters", RequestNamespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice", ResponseNamespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ActionParameters")]
        public ActionParameters GetActionParameters(System.Guid actionTypeID, string actingUser) {
            object[] results = this.Invoke("GetActionParameters", new object[] {
                        actionTypeID,
                        actingUser});
            return ((ActionParameters)(results[0]));
        }
        
        public System.IAsyncResult BeginGetActionParameters(System.Guid actionTypeID, string actingUser, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetActionParameters", new object[] {
                        actionTypeID,
                        actingUser}, callback, asyncState);
        }
        
        public ActionParameters EndGetActionParameters(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ActionParameters)(results[0]));
        }
        
        /// <summary>
        /// Returns an array of ActionParameters, read from the ActivityModelParameters elements;
        /// AddActivationBlockToActivityFlow takes an array of the same element type.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://microsoft.com/Biztalk2004/Hws/Hwsservice/GetActivityModelParameters", RequestNamespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice", ResponseNamespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ActivityModelParameters")]
        public ActionParameters[] GetActivityModelParameters(System.Guid activityModelTypeID, System.Guid activationBlockID, string actingUser) {
            object[] results = this.Invoke("GetActivityModelParameters", new object[] {
                        activityModelTypeID,
                        activationBlockID,
                        actingUser});
            return ((ActionParameters[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetActivityModelParameters(System.Guid activityModelTypeID, System.Guid activationBlockID, string actingUser, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetActivityModelParameters", new object[] {
                        activityModelTypeID,
                        activationBlockID,
                        actingUser}, callback, asyncState);
        }
        
        public ActionParameters[] EndGetActivityModelParameters(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ActionParameters[])(results[0]));
        }
        
        /// <summary>
        /// Returns a single Actors value for one action type. GetActivityModelTargetLists takes an
        /// int array of step IDs instead and returns an Actors array; both send the flow, parent
        /// action and parent task IDs in the same relative order.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://microsoft.com/Biztalk2004/Hws/Hwsservice/GetActionTargetList", RequestNamespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice", ResponseNamespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("TargetList")]
        public Actors GetActionTargetList(System.Guid activityFlowID, System.Guid actionTypeID, System.Guid activityModelTypeID, System.Guid parentActionInstanceID, System.Guid parentTaskID, string actingUser) {
            object[] results = this.Invoke("GetActionTargetList", new object[] {
                        activityFlowID,
                        actionTypeID,
                        activityModelTypeID,
                        parentActionInstanceID,
                        parentTaskID,
                        actingUser});
            return ((Actors)(results[0]));
        }
        
        public System.IAsyncResult BeginGetActionTargetList(System.Guid activityFlowID, System.Guid actionTypeID, System.Guid activityModelTypeID, System.Guid parentActionInstanceID, System.Guid parentTaskID, string actingUser, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetActionTargetList", new object[] {
                        activityFlowID,
                        actionTypeID,
                        activityModelTypeID,
                        parentActionInstanceID,
                        parentTaskID,
                        actingUser}, callback, asyncState);
        }
        
        public Actors EndGetActionTargetList(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Actors)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://microsoft.com/Biztalk2004/Hws/Hwsservice/GetActivityModelTargetLists", RequestNamespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice", ResponseNamespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("TargetLists")]
        public Actors[] GetActivityModelTargetLists(System.Guid activityFlowID, System.Guid activityModelTypeID, int[] activityModelStepIDs, System.Guid parentActionInstanceID, System.Guid parentTaskID, string actingUser) {
            // activityModelStepIDs goes out as a nested element holding one child per integer, so
            // the order of the IDs in the array is the order the service receives.
            object[] results = this.Invoke("GetActivityModelTargetLists", new object[] {
                        activityFlowID,
                        activityModelTypeID,
                        activityModelStepIDs,
                        parentActionInstanceID,
                        parentTaskID,
                        actingUser});
            return ((Actors[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetActivityModelTargetLists(System.Guid activityFlowID, System.Guid activityModelTypeID, int[] activityModelStepIDs, System.Guid parentActionInstanceID, System.Guid parentTaskID, string actingUser, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetActivityModelTargetLists", new object[] {
                        activityFlowID,
                        activityModelTypeID,
                        activityModelStepIDs,
                        parentActionInstanceID,
                        parentTaskID,
                        actingUser}, callback, asyncState);
        }
        
        public Actors[] EndGetActivityModelTargetLists(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Actors[])(results[0]));
        }
        
        /// <summary>
        /// Takes the same six arguments, in the same order and with the same types, as
        /// AddActionToActivityFlow, but returns only the bool read from CheckConstraintPass. The
        /// identical payload can therefore be tested here before it is submitted there.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://microsoft.com/Biztalk2004/Hws/Hwsservice/CheckConstraint", RequestNamespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice", ResponseNamespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("CheckConstraintPass")]
        public bool CheckConstraint(System.Guid activityFlowID, System.Guid parentActionInstanceID, System.Guid parentTaskID, bool isDependentComposition, ActionParameters actionParameters, string actingUser) {
            // isDependentComposition is a value type and is always written, so false is sent
            // explicitly rather than left out.
            object[] results = this.Invoke("CheckConstraint", new object[] {
                        activityFlowID,
                        parentActionInstanceID,
                        parentTaskID,
                        isDependentComposition,
                        actionParameters,
                        actingUser});
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginCheckConstraint(System.Guid activityFlowID, System.Guid parentActionInstanceID, System.Guid parentTaskID, bool isDependentComposition, ActionParameters actionParameters, string actingUser, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CheckConstraint", new object[] {
                        activityFlowID,
                        parentActionInstanceID,
                        parentTaskID,
                        isDependentComposition,
                        actionParameters,
                        actingUser}, callback, asyncState);
        }
        
        public bool EndCheckConstraint(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Returns the Guid read from the ActionInstanceID element, the same name that
        /// InterruptAction and GetActionInstance give their first parameter.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://microsoft.com/Biztalk2004/Hws/Hwsservice/AddActionToActivityFlow", RequestNamespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice", ResponseNamespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ActionInstanceID")]
        public System.Guid AddActionToActivityFlow(System.Guid activityFlowID, System.Guid parentActionInstanceID, System.Guid parentTaskID, bool isDependentComposition, ActionParameters actionParameters, string actingUser) {
            object[] results = this.Invoke("AddActionToActivityFlow", new object[] {
                        activityFlowID,
                        parentActionInstanceID,
                        parentTaskID,
                        isDependentComposition,
                        actionParameters,
                        actingUser});
            return ((System.Guid)(results[0]));
        }
        
        public System.IAsyncResult BeginAddActionToActivityFlow(System.Guid activityFlowID, System.Guid parentActionInstanceID, System.Guid parentTaskID, bool isDependentComposition, ActionParameters actionParameters, string actingUser, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddActionToActivityFlow", new object[] {
                        activityFlowID,
                        parentActionInstanceID,
                        parentTaskID,
                        isDependentComposition,
                        actionParameters,
                        actingUser}, callback, asyncState);
        }
        
        public System.Guid EndAddActionToActivityFlow(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Guid)(results[0]));
        }
        
        /// <summary>
        /// Seven parameters, with activityModelInstanceID placed between the flow ID and the parent
        /// IDs. The reply comes from the CurrentActivityModelInstanceID element, which is not the
        /// element that AddActionToActivityFlow reads.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://microsoft.com/Biztalk2004/Hws/Hwsservice/AddActivationBlockToActivityFlow", RequestNamespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice", ResponseNamespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("CurrentActivityModelInstanceID")]
        public System.Guid AddActivationBlockToActivityFlow(System.Guid activityFlowID, System.Guid activityModelInstanceID, System.Guid parentActionInstanceID, System.Guid parentTaskID, bool isDependentComposition, ActionParameters[] activationBlockParameters, string actingUser) {
            // activationBlockParameters is serialized as a nested element with one child for each
            // ActionParameters entry, keeping the array's order.
            object[] results = this.Invoke("AddActivationBlockToActivityFlow", new object[] {
                        activityFlowID,
                        activityModelInstanceID,
                        parentActionInstanceID,
                        parentTaskID,
                        isDependentComposition,
                        activationBlockParameters,
                        actingUser});
            return ((System.Guid)(results[0]));
        }
        
        public System.IAsyncResult BeginAddActivationBlockToActivityFlow(System.Guid activityFlowID, System.Guid activityModelInstanceID, System.Guid parentActionInstanceID, System.Guid parentTaskID, bool isDependentComposition, ActionParameters[] activationBlockParameters, string actingUser, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddActivationBlockToActivityFlow", new object[] {
                        activityFlowID,
                        activityModelInstanceID,
                        parentActionInstanceID,
                        parentTaskID,
                        isDependentComposition,
                        activationBlockParameters,
                        actingUser}, callback, asyncState);
        }
        
        public System.Guid EndAddActivationBlockToActivityFlow(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Guid)(results[0]));
        }
        
        /// <summary>
        /// Void operation: Invoke still waits for the response and throws on a fault, so a normal
        /// return means the call completed without a fault, and the result array is discarded. The
        /// last parameter is named actingUserID rather than actingUser as elsewhere, and that name
        /// becomes the element sent.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://microsoft.com/Biztalk2004/Hws/Hwsservice/SetIgnoreActivityFlow", RequestNamespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice", ResponseNamespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetIgnoreActivityFlow(System.Guid activityFlowID, bool isIgnore, string actingUserID) {
            this.Invoke("SetIgnoreActivityFlow", new object[] {
                        activityFlowID,
                        isIgnore,
                        actingUserID});
        }
        
        public System.IAsyncResult BeginSetIgnoreActivityFlow(System.Guid activityFlowID, bool isIgnore, string actingUserID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetIgnoreActivityFlow", new object[] {
                        activityFlowID,
                        isIgnore,
                        actingUserID}, callback, asyncState);
        }
        
        /// <summary>
        /// Still has to be called, because EndInvoke is where a fault from the background call is
        /// rethrown.
        /// </summary>
        public void EndSetIgnoreActivityFlow(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <summary>
        /// interruptLevel and interruptType are enums, which XmlSerializer writes by member name
        /// rather than by number, so the enum member names must match the values the service
        /// accepts.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://microsoft.com/Biztalk2004/Hws/Hwsservice/InterruptAction", RequestNamespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice", ResponseNamespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void InterruptAction(System.Guid actionInstanceID, InterruptLevel interruptLevel, InterruptType interruptType, string actingUser) {
            this.Invoke("InterruptAction", new object[] {
                        actionInstanceID,
                        interruptLevel,
                        interruptType,
                        actingUser});
        }
        
        public System.IAsyncResult BeginInterruptAction(System.Guid actionInstanceID, InterruptLevel interruptLevel, InterruptType interruptType, string actingUser, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("InterruptAction", new object[] {
                        actionInstanceID,
                        interruptLevel,
                        interruptType,
                        actingUser}, callback, asyncState);
        }
        
        /// <summary>
        /// Rethrows any fault raised while the background interrupt request ran.
        /// </summary>
        public void EndInterruptAction(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <summary>
        /// detailLevel is an enum and is sent by member name. The result is read from the
        /// ActivityFlowTrackingInfo element as an ActivityFlow, the same type that
        /// GetAllActivityFlowsForUser returns in an array.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://microsoft.com/Biztalk2004/Hws/Hwsservice/GetActivityFlowInfo", RequestNamespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice", ResponseNamespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ActivityFlowTrackingInfo")]
        public ActivityFlow GetActivityFlowInfo(System.Guid activityFlowID, ActivityFlowDetailLevel detailLevel, string actingUser) {
            object[] results = this.Invoke("GetActivityFlowInfo", new object[] {
                        activityFlowID,
                        detailLevel,
                        actingUser});
            return ((ActivityFlow)(results[0]));
        }
        
        public System.IAsyncResult BeginGetActivityFlowInfo(System.Guid activityFlowID, ActivityFlowDetailLevel detailLevel, string actingUser, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetActivityFlowInfo", new object[] {
                        activityFlowID,
                        detailLevel,
                        actingUser}, callback, asyncState);
        }
        
        public ActivityFlow EndGetActivityFlowInfo(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ActivityFlow)(results[0]));
        }
        
        /// <summary>
        /// The filter goes out as one nested element holding all four of its fields, because every
        /// field is a value type that is always written.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://microsoft.com/Biztalk2004/Hws/Hwsservice/GetAllActivityFlowsForUser", RequestNamespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice", ResponseNamespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("AllActivityFlows")]
        public ActivityFlow[] GetAllActivityFlowsForUser(ActivityFlowFilter activityFlowFilter, string actingUser) {
            object[] results = this.Invoke("GetAllActivityFlowsForUser", new object[] {
                        activityFlowFilter,
                        actingUser});
            return ((ActivityFlow[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetAllActivityFlowsForUser(ActivityFlowFilter activityFlowFilter, string actingUser, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAllActivityFlowsForUser", new object[] {
                        activityFlowFilter,
                        actingUser}, callback, asyncState);
        }
        
        public ActivityFlow[] EndGetAllActivityFlowsForUser(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ActivityFlow[])(results[0]));
        }
        
        /// <summary>
        /// Looks up one action instance by its Guid and returns the ActionInstance read from the
        /// ActionInstance element.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://microsoft.com/Biztalk2004/Hws/Hwsservice/GetActionInstance", RequestNamespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice", ResponseNamespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ActionInstance")]
        public ActionInstance GetActionInstance(System.Guid actionInstanceID, string actingUser) {
            object[] results = this.Invoke("GetActionInstance", new object[] {
                        actionInstanceID,
                        actingUser});
            return ((ActionInstance)(results[0]));
        }
        
        public System.IAsyncResult BeginGetActionInstance(System.Guid actionInstanceID, string actingUser, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetActionInstance", new object[] {
                        actionInstanceID,
                        actingUser}, callback, asyncState);
        }
        
        public ActionInstance EndGetActionInstance(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ActionInstance)(results[0]));
        }
        
        /// <summary>
        /// Looks up one task by its Guid; the reply element is named Task and is deserialized into
        /// the Task type.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://microsoft.com/Biztalk2004/Hws/Hwsservice/GetTaskInfo", RequestNamespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice", ResponseNamespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("Task")]
        public Task GetTaskInfo(System.Guid taskID, string actingUser) {
            object[] results = this.Invoke("GetTaskInfo", new object[] {
                        taskID,
                        actingUser});
            return ((Task)(results[0]));
        }
        
        public System.IAsyncResult BeginGetTaskInfo(System.Guid taskID, string actingUser, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetTaskInfo", new object[] {
                        taskID,
                        actingUser}, callback, asyncState);
        }
        
        public Task EndGetTaskInfo(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Task)(results[0]));
        }
        
        /// <summary>
        /// The TaskFilter argument is serialized as a nested element holding all of its fields, and
        /// the reply is read as a Task array from the AllTasks elements.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://microsoft.com/Biztalk2004/Hws/Hwsservice/GetAllTasksForUser", RequestNamespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice", ResponseNamespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("AllTasks")]
        public Task[] GetAllTasksForUser(TaskFilter taskFilter, string actingUser) {
            object[] results = this.Invoke("GetAllTasksForUser", new object[] {
                        taskFilter,
                        actingUser});
            return ((Task[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetAllTasksForUser(TaskFilter taskFilter, string actingUser, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAllTasksForUser", new object[] {
                        taskFilter,
                        actingUser}, callback, asyncState);
        }
        
        public Task[] EndGetAllTasksForUser(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Task[])(results[0]));
        }
        
        /// <summary>
        /// The message comes back as the plain string content of the TaskMessage element. Any
        /// markup it carries was escaped in transit, so the caller gets text and must parse any
        /// structure in it itself.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://microsoft.com/Biztalk2004/Hws/Hwsservice/GetTaskMessage", RequestNamespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice", ResponseNamespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("TaskMessage")]
        public string GetTaskMessage(System.Guid taskID, string actingUser) {
            object[] results = this.Invoke("GetTaskMessage", new object[] {
                        taskID,
                        actingUser});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginGetTaskMessage(System.Guid taskID, string actingUser, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetTaskMessage", new object[] {
                        taskID,
                        actingUser}, callback, asyncState);
        }
        
        public string EndGetTaskMessage(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// taskResponse is sent as a string, and XmlSerializer escapes its markup characters. A
        /// response built as XML therefore arrives as text inside the taskResponse element, not as
        /// child elements.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://microsoft.com/Biztalk2004/Hws/Hwsservice/SendTaskResponse", RequestNamespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice", ResponseNamespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SendTaskResponse(string taskResponse, string actingUser) {
            this.Invoke("SendTaskResponse", new object[] {
                        taskResponse,
                        actingUser});
        }
        
        public System.IAsyncResult BeginSendTaskResponse(string taskResponse, string actingUser, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SendTaskResponse", new object[] {
                        taskResponse,
                        actingUser}, callback, asyncState);
        }
        
        /// <summary>
        /// Must be called to learn whether sending the response failed, because EndInvoke rethrows
        /// the fault.
        /// </summary>
        public void EndSendTaskResponse(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <summary>
        /// The only operation here that sends no acting user; its request carries just the level
        /// enum, written by member name.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://microsoft.com/Biztalk2004/Hws/Hwsservice/UpdateCache", RequestNamespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice", ResponseNamespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UpdateCache(UpdateCacheLevel level) {
            this.Invoke("UpdateCache", new object[] {
                        level});
        }
        
        public System.IAsyncResult BeginUpdateCache(UpdateCacheLevel level, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdateCache", new object[] {
                        level}, callback, asyncState);
        }
        
        public void EndUpdateCache(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
    }
    
    /// <summary>
    /// Element type of GetActivityList's result. XmlSerializer fills these public fields by
    /// matching element names, so renaming a field makes it silently keep its default. Unknown
    /// elements are skipped, and missing ones leave Guid fields empty, ints at zero and strings
    /// null.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice")]
    public class Activity {
        
        /// <summary>
        /// Enum field, read from the element text by member name; an unknown name in the response
        /// makes deserialization throw instead of defaulting.
        /// </summary>
        public ActivityType ActivityType;
        
        public System.Guid ActionTypeID;
        
        public System.Guid ActivityModelTypeID;
        
        public System.Guid ActivationBlockID;
        
        public int ActionIndex;
        
        public string StepName;
        
        public string StepDescription;
        
        public System.Guid PreviousActionTypeID;
        
        /// <summary>
        /// The field name, spelled as it stands, is the element name read from the response;
        /// changing that spelling would leave the field always false.
        /// </summary>
        public bool IsDependentComposible;
        
        public string Name;
        
        public string Description;
    }
    
    /// <summary>
    /// Argument to GetAllTasksForUser. Fields are written in declaration order and every one is
    /// always present, because DateTime, the enum and bool are value types that XmlSerializer
    /// cannot omit. An unset date goes out as DateTime.MinValue, and the framework treats each
    /// DateTime as local time, writing it with the machine's offset.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice")]
    public class TaskFilter {
        
        public System.DateTime StartTimeStart;
        
        public System.DateTime StartTimeEnd;
        
        /// <summary>
        /// The lower-case name is the element name sent, unlike the matching field in
        /// ActivityFlowFilter; renaming it would change the element the service receives.
        /// </summary>
        public TaskStatus taskStatus;
        
        /// <summary>
        /// Sent alongside the status because a value-type status is always present and cannot be
        /// left out. Nothing here ties the two fields together, so the caller sets both.
        /// </summary>
        public bool UseStatusFilter;
    }
    
    /// <summary>
    /// Argument to GetAllActivityFlowsForUser, written in declaration order with all four fields
    /// always present. An unset date goes out as DateTime.MinValue, as in TaskFilter.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://microsoft.com/Biztalk2004/Hws/Hwsservice")]
    public class ActivityFlowFilter {
        
        public System.DateTime StartTimeStart;
        
        public System.DateTime StartTimeEnd;
        
        public ActivityFlowStatus ActivityFlowStatus;
        
        /// <summary>
        /// Sent next to the status for the same reason as in TaskFilter: the enum is always
        /// written, and nothing here links the two fields, so the caller sets both.
        /// </summary>
        public bool UseStatusFilter;
    }
}
