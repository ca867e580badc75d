using System;
using System.Collections;
using veldania.med.garrolor.util;
using veldania.med.mdo.site;

namespace veldania.med.mdo.dao {
	
	/**
	 * Implementation of IDaoContext interface.
	 */
	public class DaoContext : IDaoContext {
	
		#region fields
		public string _checkDetailsMessage = "";
		public string _context;
		public bool _defaultDetailAvailable = true;
		public IDictionary _detailMap;
		public INationalIdValidator _idValidator;
		public IFormat _natIdFormat;
		public IDictionary _parserMap;
		public string _protocol;
		public ISiteTableDao _siteTableDao;
		/// <summary>
		/// -1 until set; CdsDaoContext replaces it with its own default in its constructor.
		/// </summary>
		public int _timeout = -1;
		#endregion fields
		
		#region properties
		/**
		 * Gets any message to be retrieved by calling code.
		 * @return Value of the message <code>String</code>.
		 */
		public virtual string CheckDetailsMessage {
			get { return _checkDetailsMessage; }
			set { this._checkDetailsMessage = value; }
				
		}
		
		/**
		 * Gets the protocol context for these DAO's.
		 * @return Value of the context <code>String</code>.<br>
		 * Valid values are "pointOfService" and "nationalPortal".
		 */
		public virtual string ContextString {
			get { return _context; }
			set { _context = value; }
		}
		
		/**
		 * Gets the default availability of detail records.
		 * @return Value of the detailAvailiable <code>bool</code>.
		 */
		public virtual bool DefaultDetailAvailable {
			get { return _defaultDetailAvailable; }
			set { _defaultDetailAvailable = value; }
		}
		
		/**
		 * Gets a map of detail types to boolean Strings that indicate availability.
		 * Each value in the map should consist of some type string for the key and a
		 * corresponding boolean where each pair is an availability indicator for a type.
		 * @return Value of the detailMap <code>IDictionary</code>.
		 */
		public virtual IDictionary DetailAvailableMap {
			get { return this._detailMap; }
			set {
				if ( value == null ) {
					_detailMap = null;
				}
				else {
					// The setter copies entries into a new Hashtable, so later changes to the
					// caller's dictionary are not seen here. Keys are stored by their ToString
					// form.
					_detailMap = new Hashtable( value.Count );
					IDictionaryEnumerator enumerator = value.GetEnumerator();
					while ( enumerator.MoveNext() ) {
						string key = enumerator.Key.ToString();
						if ( enumerator.Value is bool ) {
							// Add throws ArgumentException if two source keys have the same string
							// form.
							_detailMap.Add( key, enumerator.Value );
						}
						else {
							// Non-bool values must read "true" or "false" (case-insensitive);
							// anything else throws FormatException. Because _detailMap is assigned
							// before the loop, a failure leaves it holding the entries added so
							// far.
							_detailMap.Add( key, bool.Parse( enumerator.Value.ToString() ) );
						}
					}
				}
			}
		}
		
		/**
		 * Gets the format to use for nominal 9 digit id.
		 * @return <code>IFormat</code> object to use for nominal 9 digit id.
		 */
		public virtual IFormat NationalIdFormat {
			get { return _natIdFormat; }		
			set { this._natIdFormat = value; }
		}
		
		/**
		 * Gets the national/universal id validator to use for all DAO's in this factory context.
		 * @return <code>INationalIdValidator</code> to use for validation of national/universal ids.
		 */
		public virtual INationalIdValidator NationalIdValidator {
			get { return _idValidator; }
			
			set { this._idValidator = value; }
		}
		
		/** Map of data type to parser object */ 
		public virtual IDictionary ParserMap {
			get {return _parserMap;}
			set{_parserMap = value;}
		}
		
		/**
		 * Gets the queryProtocol for all DAO's in this factory context.
		 * @return protocol value
		 */  
		public virtual string Protocol {
			get { return _protocol; }
			
			set { _protocol = value; }
		}

		/**
		 * Gets the siteTableDao for all DAO's in this factory context.
		 * @return Value of DAO to read site table info or <code>null</code> if none set.
		 */
		public virtual ISiteTableDao SiteTableDao {
			get { return this._siteTableDao; }
			
			set { this._siteTableDao = value; }
		}
		
		/**
		 * Gets the timeout period in milliseconds.
		 * @return timeout value in milliseconds
		 */
		public virtual int Timeout {
			get { return _timeout; }
			set { this._timeout = value; }
		}
		#endregion properties

		#region methods
		/// <summary>
		/// Falls back to DefaultDetailAvailable when no map is set, the type is null, or the type
		/// is not listed. Lookup uses the Hashtable's default comparer, so keys are case-sensitive.
		/// </summary>
		public virtual bool isDetailAvailable ( string detailType ) {
			if ( _detailMap == null ) return DefaultDetailAvailable;
			if ( detailType == null ) return DefaultDetailAvailable;
			if ( ! _detailMap.Contains( detailType ) ) return DefaultDetailAvailable;
			// Values stored through DetailAvailableMap are always bool, so this cast succeeds for
			// them.
			return (bool) _detailMap[ detailType ];
		}
		#endregion methods
	}
}
