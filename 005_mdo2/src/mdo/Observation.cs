/*
 * Holds one observation: a type title, a value, a timestamp, a standardized string, and string
 * arrays of devices, methods, qualifiers and units. CompareTo orders observations first by type
 * title, with null read as empty, and then by value through BeanUtil.compareNullSafe. The
 * DeviceList, MethodList, QualifierList and UnitList setters take a non-generic IList and turn it
 * into a string array through getStringArray. Those list properties are set-only, so the arrays
 * are read back through Devices, Methods, Qualifiers and Units.
 */
using System;
using System.Collections;

using veldania.med.garrolor.util;
using veldania.med.mdo;
using veldania.med.mdo.dates;
using veldania.med.mdo.dao;
using veldania.med.mdo.parsing;
using veldania.med.mdo.parsing.format;
using veldania.med.mdo.site;
using veldania.med.mdo.text;

namespace veldania.med.mdo
{


    /// <summary>
    /// Contains simple java-bean access to all instance data.
    /// </summary>
    /// <version>$Revision: 14869 $</version>
    public class Observation : AbstractClinicalData, IObservation
    {
        protected string[] devices;
        protected string[] methods;
        protected string[] qualifiers;
        protected MdoDate timestamp;
        protected string typeTitle;
        protected string[] units;
        /// <summary>
        /// Standardized starts as "" while every other field starts null.
        /// </summary>
        protected string standardized = "";
        protected ObValue _value;

        /// <summary>
        /// Any argument that is not an Observation, null included, gets -1 at once, before any
        /// field is compared.
        /// </summary>
        public virtual int CompareTo(object other)
        {
            if (!(other is Observation))
            {
                return -1;
            }

            // The cast is to IObservation, so only the interface's TypeTitle and ObservationValue
            // are used from the other object.
            IObservation ob = (IObservation)other;

            string type1 = TypeTitle;
            string type2 = ob.TypeTitle;

            // A null title is read as "", so null against "Pulse" orders the same as "" against
            // "Pulse".
            if (type1 == null)
            {
                type1 = "";
            }

            if (type2 == null)
            {
                type2 = "";
            }

            int typeResult = BeanUtil.compareNullSafe(type1, type2);

            if (typeResult != 0)
            {
                return typeResult;
            }

            // This is reached only when the titles compare equal; the ObValue objects then decide
            // the order through BeanUtil.compareNullSafe.
            return BeanUtil.compareNullSafe(ObservationValue, ob.ObservationValue);
        }

        public virtual string[] Devices
        {
            get
            {
                return devices;
            }
            set
            {
                devices = value;
            }
        }

        /// <summary>
        /// The list is turned into a new array, so later changes to the list do not reach Devices;
        /// a null list sets Devices to null.
        /// </summary>
        public virtual IList DeviceList
        {
            set
            {
                Devices = getStringArray(value);
            }
        }

        public virtual String[] Methods
        {
            get
            {
                return methods;
            }
            set
            {
                methods = value;
            }
        }

        public virtual IList MethodList
        {
            set
            {
                Methods = getStringArray(value);
            }
        }

        public virtual String[] Qualifiers
        {
            get
            {
                return qualifiers;
            }
            set
            {
                qualifiers = value;
            }
        }

        public virtual IList QualifierList
        {
            set
            {
                Qualifiers = getStringArray(value);
            }
        }

        public virtual String Standardized
        {
            get
            {
                return standardized;
            }
            set
            {
                this.standardized = value;
            }
        }

        /// <summary>
        /// Returns null for a null list and an empty array for an empty one. Each element's
        /// ToString is called, so a null element throws NullReferenceException. For example, a list
        /// of 3 and "mmHg" gives {"3", "mmHg"}.
        /// </summary>
        protected virtual string[] getStringArray(IList aList)
        {
            if (aList == null)
            {
                return null;
            }

            string[] results = new string[aList.Count];

            for (int i = 0; i < aList.Count; i++)
            {
                results[i] = aList[i].ToString();
            }

            return results;
        }

        public virtual MdoDate Timestamp
        {
            get
            {
                return timestamp;
            }
            set
            {
                timestamp = value;
            }
        }

        /// <summary>
        /// Could return null.
        /// </summary>
        public virtual String TypeTitle
        {
            get
            {
                return typeTitle;
            }
            set
            {
                typeTitle = value;
            }
        }

        public virtual String[] Units
        {
            get
            {
                return units;
            }
            set
            {
                units = value;
            }
        }

        public virtual IList UnitList
        {
            set
            {
                Units = getStringArray(value);
            }
        }

        public virtual ObValue ObservationValue
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }

        // no support for hashing and equality.
    }
}
