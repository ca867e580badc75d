/*
 * Declares two getter/setter-style contracts. ServiceInfo describes a registered service: its
 * identity, version, state and technology, the connection details of one location, and access to a
 * priority-sorted list of locations. ServiceVersion exposes four version parts and a compatibility
 * check. Neither ServiceInfoVO nor ServiceVersionVO declares that it implements these interfaces.
 */
using System.Xml.Serialization;
using veldania.med.soa.utils.service;

namespace veldania.med.soa.utils.service
{
    public interface ServiceInfo
    {
        int getId();
        void setId(int id);
        string getName();
        string getSignature();
        veldania.med.soa.utils.enumeration.ServiceState getState();
        veldania.med.soa.utils.enumeration.TechnologyType getTechnology();
        ServiceVersionVO getVersion();
        void setName(string _string);
        void setSignature(string _string);
        void setState(veldania.med.soa.utils.enumeration.ServiceState _ServiceState);
        void setTechnology(veldania.med.soa.utils.enumeration.TechnologyType _TechnologyType);
        void setVersion(ServiceVersionVO _ServiceVersion);
        string getDescription();
        void setDescription(string _string);
        string getUrl();
        string getLocation();
        string getProvider();
        string getPrincipal();
        string getCredential();
        void setUrl(string _string);
        void setLocation(string _string);
        void setProvider(string _string);
        void setPrincipal(string _string);
        void setCredential(string _string);
        string getFactoryLocation();
        void setFactoryLocation(string _string);
        int getPriority();
        void setPriority(int newPriority);
        int getLocationId();
        void setLocationId(int newLocationId);
        /// <summary>
        /// In ServiceInfoVO the sorted list is built only here, so this must run before
        /// getSortedServiceLocation or removeSortedServiceLocation.
        /// </summary>
        void sortAvailableLocations();
        ServiceLocationVO getSortedServiceLocation(int i);
        void removeSortedServiceLocation(int i);
        string toString();
        /// <summary>
        /// An implementing class satisfies ToString through its inherited public object.ToString,
        /// whereas toString needs its own method.
        /// </summary>
        string ToString();
    }

    public interface ServiceVersion
    {
        string getMajorVersion();
        string getMinorVersion();
        string getRevisionNumber();
        string getBuildNumber();
        /// <summary>
        /// In ServiceVersionVO this means that all four parts are equal.
        /// </summary>
        bool isCompatible(ServiceVersion _ServiceVersion);
    }
}
