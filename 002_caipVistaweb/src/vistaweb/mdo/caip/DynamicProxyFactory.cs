/*
 * Hands out one shared factory that wraps a business delegate in a DynamicProxyImpl and returns
 * its transparent proxy, so every call on the result passes through the proxy's Invoke.
 */
using System;

using veldania.med.caip.client.config;
using veldania.med.caip.client.businessdelegate;

namespace veldania.med.vistaweb.mdo.caip
{
	/// <summary>
	/// Dynamic Proxy Factory
	/// </summary>
	public class DynamicProxyFactory
	{
		private DynamicProxyFactory()
		{
		}

        public  object CreateProxy(BusinessDelegate target, BusinessDelegateDDInfoImpl delegateInfo, PerformanceMetricsInfoImpl pmi) 
        {            
            // Defaults to non-strict with no extra supported types, so the proxy accepts any cast.
            return CreateProxy( target, false, null , delegateInfo, pmi);
        }

        public object CreateProxy(BusinessDelegate target, bool strict, BusinessDelegateDDInfoImpl delegateInfo
                                    , PerformanceMetricsInfoImpl pmi) 
        {
            // Strict mode with a null supported-type list allows only casts that the target's own
            // type satisfies.
            return CreateProxy( target, strict, null, delegateInfo, pmi);
        }
    
        public object CreateProxy(BusinessDelegate target, bool strict, Type[] supportedTypes , 
                                        BusinessDelegateDDInfoImpl delegateInfo, PerformanceMetricsInfoImpl pmi) 
        {            
            // Each call makes a new proxy; nothing is cached.
            return new DynamicProxyImpl(target, strict, supportedTypes, delegateInfo, pmi).GetTransparentProxy();                        
        }


        //static singleton access member
        private static DynamicProxyFactory self = new DynamicProxyFactory();

        public static DynamicProxyFactory Instance 
        { 
            get { return self;}            
        }

	}
}
