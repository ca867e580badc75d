using System;
using System.Xml.Serialization;
using System.Collections;
using veldania.med.soa.utils.enumeration;

namespace veldania.med.soa.utils.service
{
    /// <summary>
    /// The SOAP serializer writes this type name and namespace, so they must match the service's
    /// mapping of this class.
    /// </summary>
    [SoapTypeAttribute("ServiceInfoVO", "java:veldania.med.soa.utils.service")]
	public class ServiceInfoVO : ServiceInfoRequestVO 
	{

		private TechnologyType _technology;
		private System.String _description;
		private int _id;
		private System.Object[] _locations;
		private System.Collections.SortedList sortedLocations;

		/// <summary>
		/// The lowercase property names are serialized as the member names, so renaming one changes
		/// the message.
		/// </summary>
		public TechnologyType technology
		{
			get
			{
				return _technology;
			}
			set
			{
				_technology = value;
			}
		}

		public System.String description
		{
			get
			{
				return _description;
			}
			set
			{
				_description = value;
			}
		}

		public int id
		{
			get
			{
				return _id;
			}
			set
			{
				_id = value;
			}
		}

		public System.Object[] locations
		{
			get
			{
				return _locations;
			}
			set
			{
				_locations = value;
			}
		}

        public override string ToString() {
            return toString();
        }

        public string toString() 
        {
            string str = 
    		"Service Descriptor\t" +
	    	"Name: " + name + "\n" +
	    	"\tDescription: " + _description + "\n" +
	    	"\tSignature: " + signature + "\n" +
	    	"\tVersion: " + (version == null ? "" :version.ToString()) + "\n" +
	    	"\tTechnology: " + (technology == null ? "" :technology.toString()) + "\n" +
	    	"\tLocations:";

			if(_locations != null) {
				for (int i = 0; i < _locations.Length; i++) {
				    // Every entry must be a ServiceLocationVO, or the cast throws
				    // InvalidCastException.
				    str += "\n" + ((ServiceLocationVO)_locations.GetValue(i)).ToString();
				}
       		}

            return str;
	    }

        /// <summary>
        /// Sorts to available service locations in the object placing them in a list of priority.
        /// </summary>
        public void sortAvailableLocations() 
        {
			// Rebuilds the list on each call, dropping earlier removals. Only locations whose
			// state is non-null and AVAILABLE are kept, ordered by priority.
			sortedLocations = new System.Collections.SortedList(new PriorityComparer());
            if( _locations != null && _locations.Length > 0 ) {
				// Put the locations in a sortable list
				foreach(ServiceLocationVO location in _locations)
				{
					ServiceState state = location.state;
					if(state != null && state.currentServiceState == ServiceStateEnum._AVAILABLE)
						sortedLocations.Add(location.priority, location);
				}
            }
        }

        /// <summary>
        /// Returns the service location at the cooresponding place in the sorted list.
        /// </summary>
        /// <param name="i">The index of the service location to return.</param>
        /// <returns>The service location at the associated index.</returns>
        public ServiceLocationVO getSortedServiceLocation(int i) 
        {
       		// Needs sortAvailableLocations first, or sortedLocations is null. Index 0 holds the
       		// lowest priority value.
       		return (ServiceLocationVO)sortedLocations.GetByIndex(i);
        }

        /// <summary>
        /// Gets the number of sorted service locations.
        /// </summary>
        /// <returns>The number of available serice locations.</returns>
        public int getSortedServiceLocationsSize()
        {
            return sortedLocations.Count;
        }

        /// <summary>
        /// Trims the service location at the specified index out of the sorted list.
        /// </summary>
        /// <param name="i">The index of the service location to remove.</param>
        public void removeSortedServiceLocation(int i)
        {
            sortedLocations.RemoveAt(i);
        }

        private class PriorityComparer : IComparer
        {
            public int Compare(object x, object y)
            {
                int result = Comparer.Default.Compare(x, y);
                // Because this never returns 0, SortedList.Add keeps several locations with the
                // same priority instead of throwing on a duplicate key. It also means a lookup by
                // key never finds one.
                return result == 0 ? 1 : result;
            }
        }
	}
}
