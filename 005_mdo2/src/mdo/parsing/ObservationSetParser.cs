/*
 * Parses rows of flat text into one flat list of observations, with several observations per row.
 * Each cell is routed by the property name of the parse property at the same index. Cells named
 * timestamp, facility, units or qualifiers, matched ignoring case, set values for the whole row.
 * Every other non-empty cell becomes an Observation whose TypeTitle is that property name. After a
 * row is read, its units and qualifiers are split into key and value pairs, each key is mapped
 * through InputNamePropertyMap to a type title, and the value is attached to the row's observation
 * with that title and timestamp. DataChunker, ParseProperties and InputNamePropertyMap must all be
 * set before parse.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using log4net;
using veldania.med.garrolor.format;
using veldania.med.garrolor.text;
using veldania.med.garrolor.util;
using veldania.med.mdo.dates;

namespace veldania.med.mdo.parsing
{
    /// <summary>
    /// parser for an Observation Set.
    /// Needs DataChunker to parse the raw text into chunks, ParseProperties to parse the chunks, and
    /// an InputNamePropertyMap to map the input labels to the vital/obsrevation property/type names.
    /// </summary>
    public class ObservationSetParser : AbstractParseOnly 
    {
        public ObservationSetParser()
        {
        }

        /// <summary>
        /// Returns a new array with newValue first and the old entries after it; for example, old
        /// {kg} and new lb give {lb, kg}. A null newValue returns the old array itself, and a null
        /// old array yields a one-element array.
        /// </summary>
        protected virtual string[] getAugmentedTextFieldArray(string[] oldAry, string newValue)
        {
            if(newValue == null)
            {
                return oldAry;
            }
            int idx = 1;
            if(oldAry != null)
            {
                idx += oldAry.Length;
            }
            string[] newAry = new string[idx];
            newAry[0] = newValue;
            if(oldAry != null && oldAry.Length > 0)
            {
                for(int jdx = 0; jdx < oldAry.Length; ++jdx)
                {
                    newAry[jdx+1] = oldAry[jdx];
                }
            }
            return newAry;
        }

        protected virtual void maybeAugmentSetWithQualifiers(IList<IObservation> set, string[] qualPairs, IMdoDate timestamp)
        {
            // Each entry is split on the subitem separator. Entries that give fewer than two
            // parts, or whose trimmed value is empty, are ignored.
            if(qualPairs != null && qualPairs.Length >= 1)
            {
                for(int idx = 0; idx < qualPairs.Length; ++idx)
                {
                    string[] pair = StringUtils.split(qualPairs[idx], _subitemSeparator);
                    if(pair != null && pair.Length >= 2)
                    {
                        string qualKey = pair[0].Trim().ToLower();
                        string qualifier = pair[1].Trim();
                        if(qualifier.Length >= 1)
                        {
                            // Keys are trimmed and lowercased before lookup, so the map's keys
                            // must be lowercase to match. A key missing from the map gives null
                            // and is only logged.
                            string vitalPropName = (string)_inputNamePropNameMap[qualKey];
                            if(vitalPropName == null)
                            {
                                if(logger != null)
                                {
                                    logger.Error(String.Format("unit pair key '{0}' not found in vitals property name map for timestamp={1}", qualKey, timestamp));
                                }
                            }
                            else
                            {
                                // Only an observation in this row's set with the same timestamp
                                // and type title receives the qualifier; otherwise the qualifier
                                // is logged and dropped.
                                IObservation vital = GetObservation(set, vitalPropName, timestamp);
                                if(vital == null)
                                {
                                    if(logger != null)
                                    {
                                        logger.Error(String.Format("qualifier '{1}' supplied without a matching observation for propName='{0}' for timestamp={2}", vitalPropName, qualPairs[idx], timestamp));
                                    }
                                }
                                else
                                {
                                    // Qualifiers are prepended, so when one observation gets
                                    // several, the one listed last comes first.
                                    vital.Qualifiers = getAugmentedTextFieldArray(vital.Qualifiers, qualifier);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Finds the first observation whose Timestamp and TypeTitle both equal the arguments under
        /// BeanUtil's null-safe comparison. A null list or null type name gives null.
        /// </summary>
        protected virtual IObservation GetObservation(IList<IObservation> list, String typeName, IMdoDate date)
        {
            if(list != null && typeName != null)
            {
                foreach(IObservation item in list)
                {
                    if(BeanUtil.equalsNullSafe(date,item.Timestamp)
                            && BeanUtil.equalsNullSafe(typeName, item.TypeTitle))
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Works the same way as maybeAugmentSetWithQualifiers but fills Units, and prepends each
        /// unit the same way.
        /// </summary>
        protected virtual void maybeAugmentSetWithUnits(IList<IObservation> set, string[] unitPairs, IMdoDate timestamp)
        {
            if(unitPairs != null && unitPairs.Length >= 1)
            {
                for(int idx = 0; idx < unitPairs.Length; ++idx)
                {
                    string[] pair = StringUtils.split(unitPairs[idx], _subitemSeparator);
                    if(pair != null && pair.Length >= 2)
                    {
                        string unitKey = pair[0].Trim().ToLower();
                        string unit = pair[1].Trim();
                        if(unit.Length >= 1)
                        {
                            string vitalPropName = (string)_inputNamePropNameMap[unitKey];
                            if(vitalPropName == null)
                            {
                                if(logger != null)
                                {
                                    logger.Error(String.Format("unit pair key '{0}' not found in vitals property name map for vital from time={1}", unitKey, timestamp));
                                }
                            }
                            else
                            {
                                IObservation vital = GetObservation(set, vitalPropName, timestamp);
                                if(vital == null)
                                {
                                    if(logger != null)
                                    {
                                        logger.Error(String.Format("unit supplied without a matching observation for time={0} :{1}", timestamp, unitPairs[idx]));
                                    }
                                }
                                else
                                {
                                    vital.Units = getAugmentedTextFieldArray(vital.Units, unit);
                                }
                            }
                        }
                    }
                }
            }
        }

        public override object parse(string data)
        {
            if(data == null)
            {
                return null;
            }

            // A null or empty chunk result makes parse return null, so callers get null rather
            // than an empty list when there are no rows.
            string[][] chunks = _dataChunker.chunkify(data);
            if(chunks == null || chunks.Length < 1)
            {
                return null;
            }

            IList result = new ArrayList(chunks.Length);
            for (int row = 0; row < chunks.Length; ++row)
			{
                // These row-level values reset for every row, so units, qualifiers, timestamp and
                // facility never carry over from one row to the next.
                string[] units = null;
                string[] qualifiers = null;
                MdoDate timestamp = null;

                string facility = null;
				IList<IObservation> set = null;

				for (int cell = 0; cell < chunks[row].Length; ++cell)
				{
					// Empty cells are skipped entirely, so an empty value column adds no
					// observation.
					if (chunks[row][cell] != null && !"".Equals(chunks[row][cell]))
                    {
                        if(StringUtils.equalsNullSafeIgnoreCase("timestamp", _parseProperties[cell].PropertyName))
                        {
                            // The timestamp cell's Format must be set and must return an MdoDate,
                            // or the cast throws.
                            timestamp = (MdoDate)_parseProperties[cell].Format.parse(chunks[row][cell]);
                        }
                        else if(StringUtils.equalsNullSafeIgnoreCase("facility", _parseProperties[cell].PropertyName))
                        {
                            facility = chunks[row][cell].Trim();
                        }
                        else if(StringUtils.equalsNullSafeIgnoreCase("units", _parseProperties[cell].PropertyName))
                        {
                            // Units and qualifiers are split on ItemSeparator into entries; with
                            // the defaults, the text a:x,b:y gives two entries, a:x and b:y.
                            units = StringUtils.split(chunks[row][cell], _itemSeparator);
                        }
                        else if(StringUtils.equalsNullSafeIgnoreCase("qualifiers", _parseProperties[cell].PropertyName))
                        {
                            qualifiers = StringUtils.split(chunks[row][cell], _itemSeparator);
                        }
                        else
                        {
                            // Each observation takes the timestamp and facility read so far in the
                            // row. Those columns must therefore come before the value columns in
                            // ParseProperties for their observations to carry them.
                            Observation ob = new Observation();
                            ob.TypeTitle = _parseProperties[cell].PropertyName;
                            // VitalHelper turns the raw cell into a value according to the type
                            // title.
                            ob.ObservationValue = VitalHelper.GetVitalValueFromTypeTitle(ob.TypeTitle, chunks[row][cell]);
                            ob.Timestamp = timestamp;
                            ob.Facility = facility;
                            // set is created lazily. A row with no value cells leaves it null, so
                            // any units or qualifiers on that row are logged as unmatched.
                            if(set == null)
                            {
                                set = new List<IObservation>();
                            }
                            set.Add(ob);
                        }
					}
				}

                //if there are units
                //augment the set with the units
                maybeAugmentSetWithUnits(set, units, timestamp);

                //if there are qualifiers
                //augment the set with the qualifiers
                maybeAugmentSetWithQualifiers(set, qualifiers, timestamp);

                //add them up in a collection
                if(set != null)
                {
                    // Observations from all rows go into one flat list in row and column order,
                    // without any grouping per row.
                    foreach(IObservation ob in set)
                    {
                        result.Add(ob);
                    }
                }
            }

			return result;
        }

        public virtual IDataChunker DataChunker
        {
            get
            {
                return _dataChunker;
            }
            set
            {
                _dataChunker = value;
            }
        }

        /// <summary>
        /// Maps lowercase keys from units and qualifiers entries to the type titles used as parse
        /// property names.
        /// </summary>
        public virtual IDictionary InputNamePropertyMap
        {
            get
            {
                return _inputNamePropNameMap;
            }
            set
            {
                _inputNamePropNameMap = value;
            }
        }

        public virtual char ItemSeparator
        {
            get
            {
                return _itemSeparator;
            }
            set
            {
                _itemSeparator = value;
            }
        }

        public virtual IParseProperty[] ParseProperties
        {
            get
            {
                return _parseProperties;
            }
            set
            {
                _parseProperties = value;
            }
        }

        public virtual char SubitemSeparator
        {
            get
            {
                return _subitemSeparator;
            }
            set
            {
                _subitemSeparator = value;
            }
        }

        /// <summary>
        /// The default item separator ',' splits the units and qualifiers cells into entries, and
        /// the default subitem separator ':' splits each entry into key and value.
        /// </summary>
        protected char _itemSeparator = ',';
        protected char _subitemSeparator = ':';
        /// <summary>
        /// logger is null-checked before each use, so a null logger only stops the unmatched-entry
        /// errors from being logged.
        /// </summary>
        protected ILog logger = LogManager.GetLogger(typeof(ObservationSetParser));

        protected IDataChunker _dataChunker = null;
        protected IDictionary _inputNamePropNameMap = null;
        protected IParseProperty[] _parseProperties = null;
    }
}
