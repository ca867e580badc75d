/*
 * Intercepts every call made on a business delegate's transparent proxy, times it, and retries it
 * when the delegate throws CaipInvocationException. The first failure rebinds the primary service
 * through BusinessDelegateFactory.rebindService and stores the failover locations it returns.
 * Later failures walk those locations in order, rebinding each through rebindServiceFailover and
 * allowing two attempts per location. The location index and the failover list live on the proxy
 * and are shared by all its calls. CanCastTo decides which casts the transparent proxy accepts.
 */
using System;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Remoting.Messaging;
using Cramon.NetExtension.DynamicProxy;
using log4net;

using veldania.med.caip.client.businessdelegate;
using veldania.med.caip.client.config;
using veldania.med.caip.client.exceptions;
using veldania.med.caip.client.location;
using veldania.med.caip.client.utils;
using veldania.med.soa.utils.service;

namespace veldania.med.vistaweb.mdo.caip
{
	public class DynamicProxyImpl : RealProxy , IDynamicProxy, IRemotingTypeInfo
	{
        private BusinessDelegateDDInfoImpl delegateInfo     ;
        private InvocationDelegate         invocationHandler;
        private ILog                       log              = LogManager.GetLogger(typeof(DynamicProxyImpl));
        private ServiceInfoVO              ndsServiceList   = null ;
        private PerformanceMetricsInfoImpl performanceMetricsInfo;
        private BusinessDelegate           proxyTarget      ;
        /// <summary>
        /// Index into the sorted failover locations, shared by all calls on this proxy; each call's
        /// first failure resets it to 0.
        /// </summary>
        private int                        serviceIndex     = 0;
        private bool                       strict;
        private Type[]                     supportedTypes;

        protected internal DynamicProxyImpl(BusinessDelegate proxyTarget, bool strict, Type[] supportedTypes,
                                            BusinessDelegateDDInfoImpl delegateInfo, PerformanceMetricsInfoImpl performanceMetricsInfo) :
                                            
                                            base(typeof(IDynamicProxy)) 
        {
                                            
                                            // The transparent proxy is typed as IDynamicProxy;
                                            // casts to the delegate's own interfaces are settled
                                            // by CanCastTo.
                                            this.proxyTarget = proxyTarget;
                                            // Invoke routes delegate calls through this handler,
                                            // so replacing it through InvocationHandler bypasses
                                            // the retry logic.
                                            invocationHandler = new InvocationDelegate(invokeMethod);

                                            this.strict = strict;
                                            this.supportedTypes = supportedTypes;

                                            this.delegateInfo = delegateInfo;
                                            this.performanceMetricsInfo = performanceMetricsInfo;
        }

        private object invokeMethod(object target, MethodBase method, object[] parameters) 
        {
            // Each outside call starts fresh: firstTime permits the primary rebind, and
            // altFirstTime marks the next failover location as not yet retried.
            return invokeMethod(target, method, parameters, true, true);
        }

        private object invokeMethod(object target, MethodBase method, object[] parameters, bool firstTime, bool altFirstTime) {

            
            // Each attempt, including each recursive retry, gets its own timer, which is stopped
            // and logged in finally.
            CAIPAuditTimer caipTimer = new CAIPAuditTimer(performanceMetricsInfo, AuditTimerEnum.INVOCATION_METRICS_INFO, true);

            object invocationReturnvalue = null;
            try
            {
                invocationReturnvalue = method.Invoke(target, parameters);
            }
            catch (TargetInvocationException spe) 
            {
                Exception cause = spe.InnerException;

                // Any other exception is rethrown unwrapped, with no retry.
                if  (!(cause is CaipInvocationException))
                {
                    throw cause;
                }

                if (firstTime) 
                {
                    // we just attempt to invoke the business delegate again having not specified any host:port to use
                    log.Info("Invoke of currently bound service failed. Attempting rebind on primary service");
                    // The locations returned here replace the stored list; the list is null for
                    // local-object delegates, so the next failure throws with no failover. An
                    // exception from the rebind itself propagates as CaipException, with no retry.
                    this.ndsServiceList = BusinessDelegateFactory.rebindService(delegateInfo, proxyTarget);
                    serviceIndex = 0;
                    return invokeMethod(target, method, parameters, false, true);
                }
                else 
                {
                    // major_com_problem?  try to rebind to an alternate failover.  If there are any more available.  if not, re-throw.
                    log.Info("Rebind failed. Attempting failover. Pruned relative service index = " + serviceIndex);
                    // Example with two locations: the call fails, and the primary rebind and retry
                    // fail. Location 0 is then bound and tried, then bound again and tried with
                    // the index moved to 1. Location 1 gets the same two attempts. After its last
                    // failure the index is 2, equal to the size, and the cause is thrown: six
                    // invocations in all.
                    if (this.ndsServiceList != null && serviceIndex < this.ndsServiceList.getSortedServiceLocationsSize()) 
                    {
                        ServiceLocationVO serviceLocation = this.ndsServiceList.getSortedServiceLocation(serviceIndex);

                        if (log.IsDebugEnabled) {
                            log.Info("Failover target = " + serviceLocation.getTarget()
                                                             + ". NDS priority=" + serviceLocation.priority);
                        }

                        // A rebind happens before every failover attempt, including the second try
                        // on the same location.
                        BusinessDelegateFactory.Instance.rebindServiceFailover(proxyTarget, this.ndsServiceList, 
                                                                               serviceLocation, this.delegateInfo);

                        if (altFirstTime)
                        {
                            //we just did a failover to another service, now we allow two attempts. If the second 
                            //attempt fails we go to the next failover location and allow two more attempts.
                            altFirstTime = false; //we still have another attempt before we get a new service locatoin
                        }
                        else
                        {
                            log.Info("Second attempt to use current failover target.");
                            // The index moves only after the second rebind, so the retry below
                            // still uses the location just bound.
                            this.serviceIndex++;
                            altFirstTime = true;//we do not allow another attempt after getting a new service location
                        }
                        return invokeMethod(target, method, parameters, false, altFirstTime);
                    } 
                    else 
                    {
                        log.Info("No more alternate services available for failover.");
                        // Only the inner exception is thrown, not the TargetInvocationException
                        // wrapper.
                        throw cause;
                    }
                }
            }
            finally
            {
                // Records the delegate descriptor and method name whether the attempt succeeded or
                // threw.
                caipTimer.stopAndLog(delegateInfo, method.Name);
            }

            return invocationReturnvalue;
        }

	    #region properties
	    public InvocationDelegate InvocationHandler
	    {
		    get { return this.invocationHandler; }
		    set { this.invocationHandler = value; }
	    }

	    public BusinessDelegate ProxyTarget
	    {
		    get { return this.proxyTarget; }
		    set { this.proxyTarget = value; }
	    }

	    public Type[] SupportedTypes
	    {
		    get { return this.supportedTypes; }
		    set { this.supportedTypes = value; }
	    }

	    public bool Strict
	    {
		    get { return this.strict; }
		    set { this.strict = value; }
	    }

	    #endregion

	    #region IDynamicProxy members
	    /// <summary>
	    /// Non-strict proxies accept any cast. A strict proxy accepts a type the target is
	    /// assignable to, and otherwise only an exact match in supportedTypes; with supportedTypes
	    /// null the answer is false. Example: strict, target implements IA, supportedTypes {IB}: IA
	    /// and IB pass, IC fails.
	    /// </summary>
	    public bool CanCastTo(Type toType, object obj)
	    {	
		    bool retVal = true;

            if(!this.strict) return retVal;
        
            if  (toType.IsAssignableFrom(this.proxyTarget.GetType()))
		    {
                return true;
		    }

		    if(this.supportedTypes != null)
		    {
			    retVal=false;
            
			    foreach(Type type in this.supportedTypes)
			    {
				    if(toType == type)
					    return true;
			    }            
		    }
		    else
			    return false;

		    return retVal;
	    }

	    public string TypeName
	    {
		    // No type name is reported, and setting one is rejected.
		    get{ return null; }
		    set{ throw new NotSupportedException("TypeName for DynamicProxy isn't supported");}
	    }
	    #endregion

	    #region overriden members from RealProxy


	    public override ObjRef CreateObjRef(Type type)
	    {
		    // Marshaling the proxy by reference is refused.
		    throw new NotSupportedException("ObjRef for DynamicProxy isn't supported");
	    }

	    public override IMessage Invoke(IMessage message)
	    {
		    IMethodCallMessage methodCall   = new MethodCallMessageWrapper((IMethodCallMessage) message);
		    MethodBase         method       = methodCall.MethodBase;
		    object             returnValue  = null;

            // Methods declared on IDynamicProxy run against this proxy object; every other method
            // goes to the handler with the target as receiver.
            if(method.DeclaringType == typeof(IDynamicProxy))
            {
                returnValue = method.Invoke(this, methodCall.Args);
            }
            else
            {
                returnValue = this.invocationHandler.Invoke(this.proxyTarget, method, methodCall.Args);
            }
            
            // The call's argument array is returned as the out arguments, together with the call
            // context of the original message.
            return new ReturnMessage(returnValue, methodCall.Args, methodCall.ArgCount, methodCall.LogicalCallContext, methodCall);
	    }
        #endregion

    }
}
