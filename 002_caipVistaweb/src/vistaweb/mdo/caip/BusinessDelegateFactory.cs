/*
 * Builds business delegates from a CAIP configuration file. One shared instance loads the file
 * during type initialization and keeps a table of delegate descriptors keyed by delegate id, a
 * connection-info list, performance settings and a site. Each getBusinessDelegate call looks up
 * the descriptor, finds the implementation type among the loaded assemblies, creates it, wraps it
 * in a proxy from DynamicProxyFactory, and binds it to an endpoint through ServiceLocatorImpl
 * unless its technology is a local object. The proxy calls back into rebindService and
 * rebindServiceFailover when an invocation fails. After flushCaipConfigurationCache, configureCaip
 * must run again before any delegate can be obtained.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Reflection;
using log4net;

using veldania.med.caip.client.location ;
using veldania.med.caip.client.exceptions ;
using veldania.med.caip.client.businessdelegate ;
using veldania.med.caip.client.config ;
using veldania.med.soa.utils.service;
using veldania.med.caip.client.utils;
using veldania.med.soa.utils.enumeration;

namespace  veldania.med.vistaweb.mdo.caip {

public class BusinessDelegateFactory 
{

		//
		// Fields
		//

    private            static readonly ILog logger     = LogManager.GetLogger(typeof(BusinessDelegateFactory)) ;
	/// <summary>
	/// Created by the static initializer, so the configuration file is read the first time the type
	/// is used; any exception escaping the constructor surfaces as a type initialization error.
	/// </summary>
	private static     BusinessDelegateFactory instance = new BusinessDelegateFactory() ;
 	/// <summary>
 	/// Application setting key holding the configuration file path, which is appended to the
 	/// application base directory.
 	/// </summary>
 	protected const    string CAIP_CONFIG_FILE          = "caipConfigFile"      ;
 	private            Object bdInstanceCacheMutex      = new Object()          ; //synchronization lock
 	private            Object caipConfigurationMutex    = new Object() ;          //synchronization lock for configureCaip and flushCaipConfigurationCache
    /// <summary>
    /// caipConfigured gates getBusinessDelegate. caipConfiguredByClient makes a second
    /// configureCaip throw until a flush clears it.
    /// </summary>
    private            bool   caipConfigured            ;
    private            bool   caipConfiguredByClient    ;
	private            Hashtable clientBDCache          = new Hashtable()       ;
	/// <summary>
	/// Maps delegate id to BusinessDelegateDDInfoImpl; an id with no entry makes
	/// getBusinessDelegateInternal throw CaipDelegateNotFoundException.
	/// </summary>
	private            Hashtable clientBDDescriptorCache                        ; //populated in configureCaip
	private readonly   string defaultCaipConfigFileName = "caipConfig.xml"      ; //name of configuration file from which to grab service information for creating business delegates.
	private            SortedList ndsConnectionDDInfoList = new SortedList()    ; //set in configureCaip and flushCaipConfigurationCache
    private            PerformanceMetricsInfoImpl performanceMetricsInfo        ;
	/// <summary>
	/// Passed to the service locator with every endpoint lookup; empty before configuration and
	/// after a flush.
	/// </summary>
	private            string site            = ""                              ;

    //constructors
	/// <summary>
	/// Initializes a new instance of the <see cref="BusinessDelegateFactory"/> class.
	/// </summary>
	private BusinessDelegateFactory() 
	{
        // Example: with caipConfigFile set to caip/services.xml, the path passed on is the base
        // directory string followed directly by caip/services.xml; without the key, the bare
        // default name is passed.
        if (ConfigurationManager.AppSettings[CAIP_CONFIG_FILE] != null)
        {
            configureCaip(AppDomain.CurrentDomain.BaseDirectory + ConfigurationManager.AppSettings[CAIP_CONFIG_FILE]);
        }
        else
        {
            configureCaip(defaultCaipConfigFileName) ;
        }
        // The constructor's own configureCaip call set this flag, so clearing it here leaves the
        // client one call to configureCaip with its own file.
        caipConfiguredByClient = false;

	}

	/// <summary>
	/// Configures the caip. This method allows the client application to provide their
	/// Services XML file that will be use to configure CAIP.
	/// </summary>
	/// <param name="caipConfig">A string containing the full path and filename of the 
	/// caip config file location.</param>
	public void configureCaip(string caipConfig) 
	{
        // Shares its lock with flushCaipConfigurationCache, so a configure and a flush never
        // interleave; the configured checks in getBusinessDelegate do not take this lock.
        lock (caipConfigurationMutex) 
	    {
            // Started before the performance settings are known; they are attached once the file
            // is parsed, and the finally block stops and logs the timer even when configuration
            // fails.
            CAIPAuditTimer caipAuditTimer = new CAIPAuditTimer(null, AuditTimerEnum.CONFIGURATION_METRICS_INFO, true);

	        try 
	        {
                // Thrown inside the try but not caught below, so it reaches the caller; only a
                // flush clears the flag.
                if (caipConfiguredByClient)
                {
                    throw new CaipAlreadyConfiguredException("Caip BusinessDelegateFactory has been already configured.");
                }

                // A null path is caught below and only logged, leaving the previous configuration
                // and both flags unchanged.
                if (caipConfig == null)
                {
                    throw new CaipConfigurationFileNotFoundException("Provided caipConfig InputStream == null. Please provide appropriate input stream.");
                }

                // Any other parsing failure propagates to the caller; the fields are replaced only
                // after doConfigureCaip returns.
                CaipConfigurationAcceptor cca = CaipConfigurator.doConfigureCaip(caipConfig);
                clientBDDescriptorCache  = cca.BusinessDelegates;
                ndsConnectionDDInfoList  = cca.NDSConnectionInfoList;
                performanceMetricsInfo   = cca.PerformanceMetricsInfo;

                this.site = cca.Site;

                //update the performance metrics in the timer instance that was already created.
                caipAuditTimer.setPerformaceMetricsInfo(performanceMetricsInfo);

                // The flags are set last, after every configuration field has been assigned.
                caipConfiguredByClient = true;
                caipConfigured         = true;
            }
            catch (CaipConfigurationFileNotFoundException cpccpe) 
            {
                logger.Error("Cannot find caipConfig.xml",  cpccpe); 
            }
            finally 
            {
                caipAuditTimer.stopAndLog();
            }
        }
    } 

	/// <summary>
	/// Flushes the caip configuration cache. After calling this method on the 
	/// BusinessDelegateFactory object, none of the following methods will work 
	/// properly.
	/// 1) isCaipConfigured (the client will always see a return type of false)
	/// 2) getBusinessDelegate (the client will always see an excpetion thrown)
	/// The client's first step after calling this method should be
	/// 1) caipBusinessDelegateFactory.configureCaip
	/// </summary>
	public void flushCaipConfigurationCache() 
	{
		// Both flags go false, so getBusinessDelegate throws CaipNotConfiguredException until
		// configureCaip runs again; the tables become empty instances and the next locator lookup
		// receives the empty connection list.
		lock (caipConfigurationMutex) 
		{
			caipConfigured         = false;
			caipConfiguredByClient = false;
		    clientBDDescriptorCache = new Hashtable();
		    ndsConnectionDDInfoList = new SortedList();
            clientBDCache = new Hashtable();
			site                   = "";
        }
    }

	/// <summary>
	/// Gets the business delegate instance.
	/// </summary>
	/// <param name="delegateId">Delegate name.</param>
	/// <returns></returns>
    public static BusinessDelegate getBusinessDelegate(string delegateId)
    {
        // Every call builds a new delegate and proxy; clientBDCache is not consulted.
        return Instance.getBusinessDelegateInternal(delegateId);
    }

	/// <summary>
	/// Gets the business delegate instance.
	/// </summary>
	/// <param name="delegateClass">Business Delegate Interface</param>
	/// <returns></returns>
    [Obsolete("Use getBusinessDelegate(string delegateId)")]
    public static BusinessDelegate getBusinessDelegate(Type delegateClass)
    {
        // The id is the namespace plus the type name; for example, type Foo in namespace a.b gives
        // a.b.Foo, which must match a descriptor key.
        return Instance.getBusinessDelegateInternal(delegateClass.Namespace + "." + delegateClass.Name);

        }
    
    //
    // Methods
    //

	private BusinessDelegate getBusinessDelegateInternal(string delegateId)
	{
            // Checked before the descriptor lookup, so an unconfigured or flushed factory reports
            // CaipNotConfiguredException rather than a missing delegate.
            if (!isCaipConfigured()) 
            {
                throw new CaipNotConfiguredException("CAIP is not Configured.  Use configureCaip() method first or provide default caipConfig.xml file in the classpath");
            }
		BusinessDelegateDDInfoImpl        delegateInfo = (BusinessDelegateDDInfoImpl) clientBDDescriptorCache[delegateId];
			if (delegateInfo == null)  
			{
				throw new CaipDelegateNotFoundException("Business Delegate for id " + 
						delegateId + " not found. ");
			}

		return getDelegateInstance(delegateInfo);
		
	}

    private Type getDelegateClass(BusinessDelegateDDInfoImpl businessDelegateDDInfo)
	{
		Type delegateClass = null;
		
		// Searches every assembly loaded in the current AppDomain and returns the first match; if
		// no assembly has the class name, null is returned and instantiateDelegate fails.
		foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies()) 
		{
			delegateClass = assembly.GetType(businessDelegateDDInfo.ImplementationClassName);
			if (delegateClass != null)
				return delegateClass;
		}

		return delegateClass;
	}
	
	private BusinessDelegate getDelegateInstance(BusinessDelegateDDInfoImpl businessDelegateDDInfo)
	{
		// The delegate is bound to its endpoint before it is returned, so the caller receives it
		// ready to invoke.
		BusinessDelegate businessDelegate = instantiateDelegate(businessDelegateDDInfo);
        
        ServiceInfoVO ndsServiceInfoList = narrowService(businessDelegateDDInfo, businessDelegate);

		return businessDelegate;

	}

	private static ServiceLocator getServiceLocator()
	{
		return Instance.getServiceLocatorInternal();
	}

	private                ServiceLocator getServiceLocatorInternal()
	{
                // ServiceLocatorImpl.getInstance receives the current connection list on each
                // call.
                ServiceLocator sl = ServiceLocatorImpl.getInstance(ndsConnectionDDInfoList); 
                return sl; 
	}

	private BusinessDelegate instantiateDelegate(BusinessDelegateDDInfoImpl businessDelegateDDInfo)
	{
		BusinessDelegate businessDelegate = null;

		try 
		{
                // A null type, a failing constructor or a proxy failure all end up as
                // CaipDelegateNotFoundException carrying the original exception.
                Type delegateType = getDelegateClass(businessDelegateDDInfo);
                // The concrete delegate is wrapped so that every call on the returned object
                // passes through DynamicProxyImpl's timing and retry logic.
                businessDelegate = (BusinessDelegate) DynamicProxyFactory.Instance.CreateProxy(
                            (BusinessDelegate) Activator.CreateInstance(delegateType), businessDelegateDDInfo, performanceMetricsInfo);
		} 
		catch (Exception e) 
		{
                throw new CaipDelegateNotFoundException(e.Message, e);
		} 
		
		return businessDelegate;
	}

   private static bool isCaipCofiguredByClient() 
    {
        return Instance.caipConfiguredByClient;
    }

    private static bool isCaipConfigured() 
    {
       return Instance.caipConfigured;
    }

    private ServiceInfoVO narrowService(BusinessDelegateDDInfoImpl businessDelegateDDInfo, BusinessDelegate businessDelegate)
    {
        ServiceLocator serviceLocator = null;
        try 
        {
            //obtain interface version and figure out which service endpoint to use
            BusinessDelegateInfo businessDelegateInfo = businessDelegate.getBusinessDelegateInfo();

            // Local-object delegates need no endpoint, so null is returned without any lookup, and
            // DynamicProxyImpl then has no failover list.
            if (TechnologyEnum._LOCAL_OBJECT == TechnologyType.fromString(businessDelegateDDInfo.TechnologyType).getValue())
            {
                return null;
            }

            serviceLocator = getServiceLocator();

            // The endpoint is chosen from the descriptor, the service version the delegate
            // reports, and the configured site.
            ServiceFacade serviceEndpoint = serviceLocator.getService(businessDelegateDDInfo
                , businessDelegateInfo.getServiceVersion(), performanceMetricsInfo, this.site);
            
            populateServiceFacade(businessDelegate, serviceEndpoint);
        }
        catch (Exception cce) 
        {
            // Every failure, including one from the technology parse, is rewrapped as
            // CaipException with the same message.
            throw new CaipException(cce.Message, cce);
        }
        // Reached only after a successful bind; these locations form the failover list that
        // DynamicProxyImpl walks in order.
        return serviceLocator.getServiceLocations(businessDelegateDDInfo.DelegateId);
	}

    private void narrowServiceFailover(ServiceInfoVO serviceInfo, ServiceLocationVO serviceLocation, BusinessDelegate businessDelegate
                    , BusinessDelegateDDInfoImpl bdInfo)
    {
        try 
        {
            // Binds to the given location instead of the primary; a CaipNoServiceException is
            // reported as CaipDelegateNoServiceException, and any other failure as CaipException.
            ServiceFacade serviceFacade = getServiceLocator().getServiceFailover(serviceInfo, serviceLocation, performanceMetricsInfo);
            populateServiceFacade(businessDelegate, serviceFacade);
        }
        catch (CaipNoServiceException cnse) 
        {
            throw new CaipDelegateNoServiceException(cnse.Message, cnse);
        }
        catch (Exception cce) 
        {
            throw new CaipException(cce.Message, cce);
        }
	}

    private static void populateServiceFacade(BusinessDelegate businessDelegate, ServiceFacade serviceEndpoint) 
    {
        // Only web service endpoints are attached; for any other technology the delegate is left
        // unchanged. For web services both casts below must succeed, so the delegate has to
        // implement BusinessDelegateWebService.
        TechnologyEnum delegateTech = serviceEndpoint.getServiceInfo().technology.getValue();

        if (delegateTech != TechnologyEnum._WEB_SERVICE)
        {
            return;
        }

        BusinessDelegateWebService  wsbd             = (BusinessDelegateWebService)  businessDelegate;
        ServiceFacadeWebService     serviceFacadeWeb = (ServiceFacadeWebService) serviceEndpoint;
        wsbd.setServiceFacade(serviceFacadeWeb);
    }

	public static ServiceInfoVO rebindService(BusinessDelegateDDInfoImpl businessDelegateDDInfo, BusinessDelegate businessDelegate)
	{
		ServiceLocator serviceLocator  = getServiceLocator();
		// Removes the locator's service and location entries for this delegate id before binding
		// again; DynamicProxyImpl calls this after the first failed invocation.
		serviceLocator.removeService(businessDelegateDDInfo.DelegateId);
        serviceLocator.removeServiceLocations(businessDelegateDDInfo.DelegateId);
		return Instance.narrowService(businessDelegateDDInfo, businessDelegate);
	}

    public void rebindServiceFailover(BusinessDelegate businessDelegate, ServiceInfoVO serviceInfo, 
            ServiceLocationVO serviceLocation, BusinessDelegateDDInfoImpl bdInfo)
	{
		ServiceLocator serviceLocator  = getServiceLocator();
		// Same removal as rebindService, then binds to the chosen failover location rather than
		// the primary.
		serviceLocator.removeService(bdInfo.DelegateId);
        serviceLocator.removeServiceLocations(bdInfo.DelegateId);
		narrowServiceFailover(serviceInfo, serviceLocation, businessDelegate, bdInfo);
	}

    //static singleton access method
    public static BusinessDelegateFactory Instance
    {
       get { return instance; }
    }
}

}
