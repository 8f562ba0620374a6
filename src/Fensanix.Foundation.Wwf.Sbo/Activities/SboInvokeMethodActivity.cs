/*
 * Calls one public method of an SBO provider type from a workflow, chosen by the ProviderType and
 * Method properties. At design time GetPropertyDescriptors reflects over that method and exposes
 * one dynamic property per parameter, plus "(ReturnValue)" when it returns something. At run time
 * Execute resolves the same method again and reads each argument from ParameterBindings under the
 * same names. It passes the arguments to ISboProviderService.InvokeMethodOnProvider together with
 * the connection settings from SboBaseActivity, then writes the return value and out parameters
 * back. Any failure from the call is stored in FensanixError and rethrown only when
 * RethrowException is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using Fensanix.Foundation.Wwf.Sbo.LocalServices;
using Fensanix.Foundation.Diagnostics;
using System.Reflection;
using Fensanix.Foundation.Wwf.Activities;
using System.Workflow.ComponentModel.Compiler;
using System.Collections;
using System.Workflow.ComponentModel.Serialization;
using Fensanix.Foundation.Workflows.Wwf;
using Fensanix.Foundation.Wwf.Sbo.Utilities;
using Fensanix.Foundation.Workflows;
using System.Workflow.ComponentModel.Design;
using Fensanix.Foundation.Data.Sbo.Providers;
using System.Reflection.Emit;
using Fensanix.Foundation;
using System.Transactions;

namespace Fensanix.Foundation.Wwf.Sbo.Activities
{
    /// <summary>
    /// Represents an activity that allows the executing of any public method of a SBO product provider 
    /// from inside a WWF workflow. 
    /// </summary>
    public class SboInvokeMethodActivity : SboProviderActivity 
    {
        /// <summary>
        /// Logger shared by all instances of this activity.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);


        /// <summary>
        /// Fixed names that keep the dynamic parameter properties apart from the activity's own
        /// properties.
        /// </summary>
        private static class Definitions
        {
            /// <summary>
            /// Key of the dynamic property and binding that carries the method's return value. The
            /// parentheses cannot occur in a C# identifier, so no parameter name can produce this
            /// key.
            /// </summary>
            public const string PROPERTY_NAME_RETURN_VALUE = "(ReturnValue)";
            /// <summary>
            /// Put in front of any parameter name that is also in RESERVED_PROPERTY_NAMES. A
            /// parameter named "Method" becomes the property "(Parameter) Method".
            /// </summary>
            public const string PROPERTY_NAME_PREFIX_RESERVED = "(Parameter) ";
            
            /// <summary>
            /// Contains the public property names for the SboInvokeMethodActivity. Used for reserved names and to
            /// filter the method parameters
            /// </summary>
            public static readonly List<string> RESERVED_PROPERTY_NAMES = new List<string>(new string[] { 
                                                                                                                "ProviderType", 
                                                                                                                "Method", 
                                                                                                                "RethrowException",
                                                                                                                "FensanixError"
                                                                                                           });
        }

        #region Constructor

		[System.Diagnostics.DebuggerNonUserCode]
		private void InitializeComponent()
		{
            this.Name = "SboInvokeMethodActivity";
		}

        /// <summary>
        /// Only sets the activity name; all other state lives in dependency properties.
        /// </summary>
        public SboInvokeMethodActivity()
		{
			InitializeComponent();
		}

        #endregion

        /// <summary>
        /// Gets or sets the name of the method to call
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)] //! the Description attribute is required for customised design-time dialogs
        [Description("Gets or sets the name of the method to call")]
        [Category("Input")]
        [Browsable(true)]
        public string Method
        {
            get
            {
                return ((string)(base.GetValue(MethodProperty)));
            }
            set
            {
                base.SetValue(MethodProperty, value);
            }
        }
        /// <summary>
        /// The method name is looked up with ReflectionHelper.FindMethodInfo against ProviderType,
        /// once in GetPropertyDescriptors and again in Execute.
        /// </summary>
        public static readonly DependencyProperty MethodProperty = DependencyProperty.Register("Method", typeof(string), typeof(SboInvokeMethodActivity));


        /// <summary>
        /// Will be set after the activity has been executed.
        /// Gets or sets the fensanix error that has been thrown when the method was called.
        /// </summary>
        [Category("Result")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Will be set after the activity has been executed.  Gets or sets the fensanix error that has been thrown when the method was called.")]
        [Browsable(true)]
        public FensanixError FensanixError
        {
            get
            {
                return ((FensanixError)(base.GetValue(FensanixErrorProperty)));
            }
            set
            {
                base.SetValue(FensanixErrorProperty, value);
            }
        }
        /// <summary>
        /// Execute sets this to null after a successful call, so an error from an earlier run does
        /// not remain.
        /// </summary>
        public static readonly DependencyProperty FensanixErrorProperty = DependencyProperty.Register("FensanixError", typeof(FensanixError),typeof(SboInvokeMethodActivity));

        /// <summary>
        /// Gets or sets if the activity has to rethrow the exception if there was an exception executing the activity
        /// </summary>
        [Category("Input")]
        [Browsable(true)]
        [DefaultValue(false)]
        [Description("Gets or sets if the activity has to rethrow the exception if there was an exception executing the activity")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool RethrowException
        {
            get
            {
                return ((bool)(base.GetValue(RethrowExceptionProperty)));
            }
            set
            {
                base.SetValue(RethrowExceptionProperty, value);
            }
        }
        /// <summary>
        /// Read only by SetFensanixError, after FensanixError has already been set.
        /// </summary>
        public static readonly DependencyProperty RethrowExceptionProperty = DependencyProperty.Register("RethrowException", typeof(bool), typeof(SboInvokeMethodActivity));

        #region DynamicActivity

        /// <summary>
        /// Adds a descriptor for each parameter of the chosen method, plus one for the return
        /// value. Each of the early returns leaves the dictionary unchanged.
        /// </summary>
        protected override void GetPropertyDescriptors(IDictionary properties)
        {
            s_log.Debug("GetPropertyDescriptors -- Start");

            if (base.ParameterBindings == null)
            {
                s_log.Debug("GetPropertyDescriptors -- ParameterBindings is null -- Nothing to do");
                return;
            }

            Type providerType = ProviderType;
            if (providerType == null)
            {
                s_log.Debug("GetPropertyDescriptors -- No provider type specified -- Nothing to do");
                return;
            }
            string methodName = Method;
            if (string.IsNullOrEmpty(methodName))
            {
                s_log.Debug("GetPropertyDescriptors -- No method specified -- Nothing to do");
                return;
            }

            // The method is resolved by name only; if the name cannot be found, no dynamic
            // properties are shown.
            MethodInfo methodInfo = ReflectionHelper.FindMethodInfo(providerType, methodName);
            if (methodInfo == null)
            {
                s_log.DebugFormat("GetPropertyDescriptors -- Method '{0}' unknown -- Nothing to do", methodName);
                return;
            }

            ParameterInfo[] pis = methodInfo.GetParameters();

            foreach (ParameterInfo pi in pis)
            {
                string paramName = pi.Name;
                // A parameter named like one of the activity's own properties would clash with it
                // in the property grid. So it gets the "(Parameter) " prefix, and Execute looks
                // for that prefixed name first.
                if (Definitions.RESERVED_PROPERTY_NAMES.Contains(paramName))
                {
                    //If the methods parameter name is the same as a fensanix activity property we have to prefix the name with the reserved prefix
                    // "(Parameter) "
                    paramName = Definitions.PROPERTY_NAME_PREFIX_RESERVED + paramName;
                }
                // Descriptors are created with DynamicPropertyActivity as the owner type and the
                // parameter's declared type. A ref or out parameter keeps its by-reference type.
                DynamicWorkflowPropertyDescriptor descriptor = new DynamicWorkflowPropertyDescriptor(typeof(DynamicPropertyActivity), paramName, pi.ParameterType);
                // Keys are the possibly prefixed names that Execute looks up later in
                // ParameterBindings.
                properties.Add(paramName, descriptor);
            }

            Type returnType = methodInfo.ReturnType;
            // A void method gets no "(ReturnValue)" property, and Execute then has no binding to
            // publish into.
            if (returnType != null && returnType != typeof(void))
            {
                DynamicWorkflowPropertyDescriptor descriptor = new DynamicWorkflowPropertyDescriptor(typeof(DynamicPropertyActivity), Definitions.PROPERTY_NAME_RETURN_VALUE, returnType);
                properties.Add(descriptor.Name, descriptor);
            }
        }

        #endregion

        /// <summary>
        /// Resolves the method again at run time, fills its arguments from ParameterBindings,
        /// invokes it through the service, then writes back the return value and out parameters.
        /// Failures become FensanixError, rethrown only if RethrowException is set.
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            s_log.Debug("Execute -- Start");
            
            // GetSboProviderService already throws a FensanixException when the service is absent.
            ISboProviderService service = GetSboProviderService(executionContext);
            Validate.IsNotNull(service, "SboProviderService");

            s_log.Debug("Execute -- Local ISboProviderService found");

            Type providerType = ProviderType;
            Validate.IsNotNull(providerType, "ProviderType");

            string methodName = Method;
            Validate.IsNotNullOrEmpty(methodName, "Method");

            // All checks up to here run outside the try block below. A failure here is not turned
            // into FensanixError and is not governed by RethrowException.
            MethodInfo methodInfo = ReflectionHelper.FindMethodInfo(providerType, methodName);
            Validate.IsNotNull(methodInfo, "methodInfo");

            ParameterInfo[] pis = methodInfo.GetParameters();
            object[] methodParameters = new object[pis.Length];
            for (int i = 0; i < pis.Length; i++)
            {
                // The prefixed name is tried first, matching what GetPropertyDescriptors added for
                // reserved names. For a parameter "code" this looks for "(Parameter) code", then
                // falls back to "code".
                string name = Definitions.PROPERTY_NAME_PREFIX_RESERVED + pis[i].Name;
                if (base.ParameterBindings.Contains(name))
                {
                    WorkflowParameterBinding param = base.ParameterBindings[name];
                    methodParameters[i] = param.Value;
                }
                else
                {
                    name = pis[i].Name;
                    if (base.ParameterBindings.Contains(name))
                    {
                        WorkflowParameterBinding param = base.ParameterBindings[name];
                        methodParameters[i] = param.Value;
                    }
                    else
                    {
                        s_log.WarnFormat(
                            "Execute -- Activity = {0} -- Method parameter '{1}' not in ParameterBindings for method '{2}'.",
                            this.Name, pis[i].Name, methodName);
                        // A parameter with no binding is logged and passed as null rather than
                        // stopping the call.
                        methodParameters[i] = null;
                    }
                }
            }

            try
            {
                //Invoke the method on the provider
                s_log.DebugFormat("Execute -- About to call SBO provider method {0}.{1}", providerType, methodName);
                // The same argument array is passed to the service; the out loop below reads its
                // elements back after the call.
                object retValue = service.InvokeMethodOnProvider(UseUsernameOfConnectionString, UseSboConnection, Username, Password, providerType, methodInfo, methodParameters);
                s_log.DebugFormat("Execute -- SBO provider method {0}.{1} finished", providerType, methodName);

                //publish the return value if any
                if (base.ParameterBindings.Contains(Definitions.PROPERTY_NAME_RETURN_VALUE))
                {
                    // The return value is written only when a "(ReturnValue)" binding exists;
                    // otherwise it is dropped.
                    base.ParameterBindings[Definitions.PROPERTY_NAME_RETURN_VALUE].Value = retValue;
                }

                //set the out parameters
                for (int i = 0; i < pis.Length; i++)
                {
                    // Only parameters marked out are written back, using the value left in
                    // methodParameters[i].
                    if (pis[i].IsOut)
                    {
                        if (!base.ParameterBindings.Contains(pis[i].Name))
                        {
                            s_log.WarnFormat(
                                "Execute -- Activity = {0} -- Method parameter '{1}' not in ParameterBindings -- Cannot set out value for method with name '{2}'.",
                                this.Name, pis[i].Name, methodName);
                        }
                        else
                        {
                            // The write-back looks up the binding by the plain parameter name,
                            // without the reserved prefix.
                            base.ParameterBindings[pis[i].Name].Value = methodParameters[i];
                        }
                    }
                }
                // Reached only when the call and every write-back succeeded.
                this.FensanixError = null;
            }
            catch (TargetInvocationException ex1)
            {
                // Reflection wraps exceptions from the invoked method; the inner FensanixException
                // keeps its own error instead of a generic one.
                if (ex1.InnerException is FensanixException)
                {
                    // The provider's own FensanixError is kept as it is, not replaced by a generic
                    // error.
                    s_log.Warn("Execute -- The invoked method threw a fensanix exception: ", ex1.InnerException);
                    SetFensanixError(((FensanixException)ex1.InnerException).Error);
                }
                else if (ex1.InnerException == null)
                {
                    s_log.Warn("Execute -- The invoked method threw an exception: ", ex1);
                    // With no inner exception, the wrapper's message is used.
                    SetFensanixError(FensanixErrors.ExceptionInvokingSboMethod(s_log, methodInfo, ex1.Message));
                }
                else
                {
                    s_log.Warn("Execute -- The invoked method threw a TargetInvocationException with inner exception: ", ex1.InnerException);
                    // Any other inner exception is wrapped in a generic error that carries its
                    // message.
                    SetFensanixError( FensanixErrors.ExceptionInvokingSboMethod(s_log, methodInfo, ex1.InnerException.Message));
                }

            }
            catch (FensanixException ex2)
            {
                // Catches FensanixException thrown directly, not through reflection, for example
                // by the service itself.
                s_log.Warn("Execute -- Method threw a fensanix exception: ", ex2);
                SetFensanixError(ex2.Error);
            }
            catch (TransactionAbortedException ex3)
            {
                s_log.Warn("Execute -- Method threw an exception: ", ex3);
                // Uses the inner message when present, since it usually says why the transaction
                // aborted.
                SetFensanixError(FensanixErrors.ExceptionInvokingSboMethod(s_log, methodInfo, ex3.InnerException == null ? ex3.Message : ex3.InnerException.Message));
            }
            catch (Exception ex4)
            {
                s_log.Warn("Execute -- Method threw an exception: ", ex4);
                // Last catch-all, so every other failure of the call still ends up as a
                // FensanixError.
                SetFensanixError(FensanixErrors.ExceptionInvokingSboMethod(s_log, methodInfo, ex4.Message));
            }

            // Failures that are not rethrown still close the activity normally; callers have to
            // check FensanixError.
            return ActivityExecutionStatus.Closed;
        }

        /// <summary>
        /// Always stores the error first, so it is visible even when an exception follows. The
        /// exception thrown here inside a catch block is not caught by the later catch clauses, so
        /// it leaves Execute.
        /// </summary>
        private void SetFensanixError(FensanixError error)
        {
            this.FensanixError = error;
            if (RethrowException)
            {
                //! the original error is passed to the re-thrown exception
                throw new FensanixException(error);
            }
        }




    }
}
