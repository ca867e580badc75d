using System;
using System.Text;
using veldania.med.mdo.dates;
using veldania.med.garrolor.util;
using veldania.med.garrolor.text;

namespace veldania.med.mdo.dao.nhin.query
{
	/// <summary>
	/// Class that is responisble for creating MDO objects from received NHIN objectss
	/// </summary>
	public class NhinToMdoFactory : INhinToMdoFactory
	{
		/// <summary>
		/// The IFactory implementation of what creates the object.
		/// </summary>
		protected IFactory _instanceFactory = null;

		/// <summary>
		/// An array of property names that will be used to set the creation
		/// time in the MDO object we are creating.  These are in the order to
		/// be used.  If null, then the creation time will not be set.
		/// </summary>
		protected String[] _creationTimePropertyNames = null;

		/// <summary>
		/// An array of property names that will be used to set the start
		/// time in the MDO object we are creating. These are in the order to
		/// be used.  If null, then the start time will not be set.
		/// </summary>
		protected String[] _startTimePropertyNames = null;

		/// <summary>
		/// An array of property names that will be used to set the stop
		/// time in the MDO object we are creating. These are in the order to
		/// be used.  If null, then the stop time will not be set.
		/// </summary>
		protected String[] _stopTimePropertyNames = null;

		/// <summary>
		/// An array of property names that will be used to set the name
		/// in the MDO object we are creating. These are in the order to
		/// be used.  If null, then the name will not be set.
		/// </summary>
		protected String[] _namePropertyNames = null;

		/// <summary>
		/// An indicator of whether the title of the document should be favored
		/// over the class of the document (default) when setting the name.
		/// true - favored.  False - not favored.
		/// </summary>
		protected bool _favorDocumentName = false;

		/// <summary>
		/// This is the default document name that will be set if we don't find
		/// another name in the NHINDocument.
		/// </summary>
		protected String _defaultDocumentName = null;
		/// <summary>
		/// Set the default name that will be used for the name if we don't find one in the
		/// NHINDocument received.
		/// </summary>
		virtual public String DefaultDocumentName
		{
			// Used only when neither a usable class nor a non-null name is supplied.
			get { return _defaultDocumentName; }
			set { _defaultDocumentName = value; }
		}

		/// <summary>
		/// Allows the user to set the indicator that if the name of the document
		/// should be favored (true) over the class of the document (false - default)
		/// when setting the name of the document.
		/// </summary>
		public bool IsDocNameFavored
		{
			get { return _favorDocumentName; }
			set { _favorDocumentName = value; }
		}

		/// <summary>
		/// Gets or sets the instance factory that is used to create
		/// an instance of the object that we are using.
		/// </summary>
		virtual public IFactory InstanceFactory
		{
			get { return _instanceFactory; }
			set { _instanceFactory = value; }
		}

		/// <summary>
		///Gets or sets the string containing the comma separated list property 
		///names that should be used to set the creation time of the MDO object
		///that is being created.  These 
		///are in order of importance.  Property names that do not exist in the 
		///MDO object that is being created shall be skipped.  If no property
		///is found for this property, the creation time will not be set.
		/// </summary>
		virtual public String CreationTimePropertyNames
		{
			// The getter rebuilds the string from the parsed array each time, so it reflects the
			// stored names rather than the exact string that was set.
			get {return GetStringFromArray(_creationTimePropertyNames);}
			set { _creationTimePropertyNames = GetStringArray(value);}
		}

		/// <summary>
		///Gets or sets the string containing the comma separated list property
		///names that should be used to set the start time of the MDO object
		///that is being created.   These ar in order of importance.  Property 
		///names that do not exist in the MDO object that is being created 
		///shall be skipped.  If no property is found for this, the start time 
		///will not be set.
		/// </summary>
		virtual public String StartTimePropertyNames
		{
			get {return GetStringFromArray(_startTimePropertyNames);}
			set { _startTimePropertyNames = GetStringArray(value);}
		}

		/// <summary>
		/// Gets or sets the string containing the command separated list property
		/// names that should be used to set the stop time of the MDO object that 
		/// is being created.  These are in order of importance.  Property names
		/// that do not exist in the MDO onject that is being created shall be skipped.
		/// If no property is found for this, the stop time will not be set.
		/// </summary>
		virtual public String StopTimePropertyNames
		{
			get {return GetStringFromArray(_stopTimePropertyNames);}
			set { _stopTimePropertyNames = GetStringArray(value);}
		}

		/// <summary>
		/// Gets or sets the string containing the comma separated list property
		/// names that should be used to set the name of the MDO object that is 
		/// being created.  These are in order of importance.  Names that do not
		/// exist in the MDO object that is being created shall be skipped.  If 
		/// no property is found for this, the name will not be set.
		/// </summary>
		virtual public String NamePropertyNames
		{
			get {return GetStringFromArray(_namePropertyNames);}
			set { _namePropertyNames = GetStringArray(value);}
		}

		/// <summary>
		/// This method will create an MDO object from the NHIN Document information
		/// that is passed in.
		/// </summary>
		/// <param name="id">The ID of the object to be created</param>
		/// <param name="name">The name of the object to be created</param>
		/// <param name="classifications">The classifications for the object.</param>
		/// <param name="altSiteId">The site ID of the remote site (with a ! suffix)</param>
		/// <param name="creationTime">The creation time of the object</param>
		/// <param name="startTime">The start time of the object</param>
		/// <param name="stopTime">The stop time of the object.</param>
		/// <returns>The MDO object that was created.</returns>
		virtual public Object CreateObject(String id, 
												String name, 
												String[] classifications,  
												String altSiteId,
												MdoDate creationTime,
												MdoDate startTime,
												MdoDate stopTime)
		{
			// InstanceFactory must be set before this is called. The instance it returns must
			// implement both IIdentifiableMutable and IAltSiteIdAware, or the casts below throw.
			Object oMdoObj = InstanceFactory.getInstance();

			IIdentifiableMutable mdoIdentifiedObj = (IIdentifiableMutable) oMdoObj;

			mdoIdentifiedObj.Id = id;

			((IAltSiteIdAware)oMdoObj).AlternateSiteId = altSiteId;

			BeanWrapper mdoWrapper = new BeanWrapper(oMdoObj);
			// Each value goes to every writable property in its list, not just the first match. If
			// two lists share a property, the later call wins, so the name overwrites any time set
			// there.
			SetProperties(mdoWrapper, _creationTimePropertyNames, creationTime);
			SetProperties(mdoWrapper, _startTimePropertyNames, startTime);
			SetProperties(mdoWrapper, _stopTimePropertyNames, stopTime);
			// The name is chosen here from the arguments and the favoring flag, not read from the
			// MDO object.
			SetProperties(mdoWrapper, _namePropertyNames, GetName(name, classifications));
			mdoWrapper.WrappedInstance = "";

			return oMdoObj;
		}

		/// <summary>
		/// Given an array of property names - this method will return the list as
		/// a comma separated list.
		/// </summary>
		/// <param name="ary">The array of strings to be returned as a comma separated string.</param>
		/// <returns>The comma separated list of strings from the array.</returns>
		protected virtual String GetStringFromArray(String[] ary)
		{
			// Null and empty arrays both read back as null, so setting an empty string and reading
			// it returns null rather than "".
			if ((ary == null) || (ary.Length < 1))
			{
				return null;
			}

			// Entries are joined with a bare comma and no spaces, e.g. {"A","B"} gives "A,B".
			StringBuilder prop = new StringBuilder();
			for (int i = 0; i < ary.Length; ++i)
			{
				if (i > 0)
				{
					prop.Append(',');
				}
				prop.Append(ary[i]);
			}
			return prop.ToString();
		}

		/// <summary>
		/// This method will set the item in 1 or more property locations in the MDO object.
		/// </summary>
		/// <param name="objectWrapper">The object to store the item in.</param>
		/// <param name="propertyNames">The property names where the item should be stored.</param>
		/// <param name="item">The item to be stored.</param>
		protected virtual void SetProperties(IBeanWrapper objectWrapper, String[] propertyNames, Object item)
		{
			// A null or empty list means this value is never written.
			if ((propertyNames == null) || (propertyNames.Length < 1))
			{
				return;
			}

			foreach (String propName in propertyNames)
			{
				// Names the wrapped object cannot write are skipped silently. The item is written
				// even when it is null, so a null time still clears a listed property.
				if (objectWrapper.isWritableProperty(propName))
				{
					objectWrapper.setProperty(propName, item);
				}
			}
		}

		/// <summary>
		/// Given the NHIN document ID and the classification from that document - this method will
		/// return the name that should be used for that document.
		/// </summary>
		/// <param name="name">The name of the document</param>
		/// <param name="classes">The class of the document</param>
		/// <returns>The name that should be used.</returns>
		protected virtual String GetName(String name, String[] classes)
		{
			// When the title is favored, any non-null name is returned, even an empty one. The
			// class is used only if the first entry is non-null and non-empty. Later entries are
			// never consulted.
			if (IsDocNameFavored)
			{
				if (name != null)
				{
					return name;
				}
				if ((classes != null) && (classes.Length > 0) && (classes[0] != null) && (classes[0].Length > 0))
				{
					return classes[0];
				}
				// DefaultDocumentName may itself be null, in which case the name properties are
				// set to null.
				return DefaultDocumentName;
			}
			else
			{
				// Class first (the default): for example, name "Report" with classes {"Summary"}
				// gives "Summary". With classes {""} it gives "Report".
				if ((classes != null) && (classes.Length > 0) && (classes[0] != null) && (classes[0].Length > 0))
				{
					return classes[0];
				}
				if (name != null)
				{
					return name;
				}
				return DefaultDocumentName;
			}
		}

		/// <summary>
		/// This method will split a comma separated string into an array of strings.
		/// </summary>
		/// <param name="aString">The comma separated string to be split</param>
		/// <returns>The array of strings.</returns>
		protected virtual String[] GetStringArray(String aString)
		{
			// Null or empty input yields null, which turns off setting that value entirely.
			if ((aString == null) || (aString.Length < 1))
			{
				return null;
			}

			// A value without a comma becomes a one-element array holding the string unchanged,
			// including any surrounding spaces.
			int nComma = aString.IndexOf(',');
			if (nComma > -1)
			{
				return StringUtils.split(aString, ',');
			}
			else
			{
				String[] strAry = {aString};
				return strAry;
			}
		}
	}
}
