/*
 * Turns chunked text into a list of newly created objects of a configured type, one object per
 * row, by writing each column into the member named by the parse property at the same index.
 * TargetType and ParseProperties may be set in either order. Each assignment calls
 * maybeSetupMembers, which resolves setters only once both are present, so the second assignment
 * does the lookup and throws if a name matches no member. DataChunker must be set before parse.
 * parse splits the text into rows of cells, optionally converts each cell with its property's
 * Format, and hands the value to the prebuilt setter.
 */
using System;
using System.Collections;
using System.Reflection;
using veldania.med.garrolor.format;
using veldania.med.mdo.version;

namespace veldania.med.mdo.parsing
{
    public abstract class AbstractListParser : AbstractParseOnly
    {
        protected static readonly object[] EMPTY_OBJECT_ARRAY = new object[] { };
        protected static readonly Type[] EMPTY_TYPE_ARRAY = new Type[] { };

        protected AbstractListParser()
        {
        }

        /// <summary>
        /// Matches a public method whose name, ignoring case, is set followed by the property name;
        /// for example, Status matches setStatus or SETSTATUS. The first match in GetMethods order
        /// wins, and null is returned when nothing matches or no name is given.
        /// </summary>
        protected virtual MethodInfo getMethod(string propName)
        {
            if (propName != null)
            {
                string name = "set" + propName.ToLower();
                MethodInfo[] methods = _targetClass.GetMethods();
                for (int idx = 0; idx < methods.Length; ++idx)
                {
                    if (name.Equals(methods[idx].Name.ToLower()))
                    {
                        return methods[idx];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// gets a new instance of this item's target object
        /// </summary>
        protected virtual object getNewObject()
        {
            try
            {
                // Requires a public parameterless constructor. Any failure, including a missing
                // constructor, is rethrown as a plain Exception that names the type and keeps the
                // cause as its inner exception.
                return _targetClass.GetConstructor(EMPTY_TYPE_ARRAY).Invoke(EMPTY_OBJECT_ARRAY);
            }
            catch (Exception ex)
            {
                throw new Exception("could not create class:" + _targetClass.Name, ex);
            }
        }


        protected virtual PropertyInfo getProperty(string propName)
        {
            if (propName != null)
            {
                PropertyInfo[] props = _targetClass.GetProperties();
                // Names are compared lowercased, so property lookup ignores case just like the
                // method lookup.
                propName = propName.ToLower();
                for (int idx = 0; idx < props.Length; ++idx)
                {
                    if (propName.Equals((props[idx].Name.ToLower())))
                    {
                        return props[idx];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// performs "lazyt loading" of setters - only call this
        /// when target type is known and parsing props are known,
        /// but do not call for every item parsed
        /// </summary>
        protected virtual void maybeSetupMembers()
        {
            if (parseProps != null && _targetClass != null)
            {
                // setters is indexed like parseProps, and entries for properties with a null or
                // empty name stay null.
                setters = new IMemeberSetter[parseProps.Length];
                for (int propIdx = 0; propIdx < parseProps.Length; ++propIdx)
                {
                    string name = parseProps[propIdx].PropertyName;
                    if (name != null && name.Length >= 1)
                    {
                        IMemeberSetter setter;

                        // A matching set method takes precedence over a property of the same name,
                        // and a name matching neither fails setup at once rather than at parse
                        // time.
                        MethodInfo method = getMethod(name);
                        if (method != null)
                        {
                            setter = new MethodInfoSetter(method);
                        }
                        else
                        {
                            PropertyInfo prop = getProperty(name);
                            if (prop != null)
                            {
                                setter = new PropertyInfoSetter(prop);
                            }
                            else
                            {
                                throw new ArgumentException("property '" + name + "' not found in type " + _targetClass);
                            }
                        }
                        setters[propIdx] = setter;
                    }
                }
            }
        }

        public override object parse(string rawData)
        {
            // A null result from the chunker makes parse return null rather than an empty list.
            string[][] chunks = dataFormatter.chunkify(rawData);
            if (chunks == null)
            {
                return null;
            }
            IList result = new ArrayList(chunks.Length);
            for (int rowIdx = 0; rowIdx < chunks.Length; ++rowIdx)
            {
                // Each row gets a fresh object even when all its cells are empty, so the list has
                // one entry per row.
                object item = getNewObject();
                for (int chunkIdx = 0; chunkIdx < chunks[rowIdx].Length; ++chunkIdx)
                {
                    // Null or empty cells are skipped, leaving that member at the new object's
                    // default. chunkIdx selects both the parse property and its setter.
                    if (chunks[rowIdx][chunkIdx] != null && !"".Equals(chunks[rowIdx][chunkIdx])
                            && parseProps[chunkIdx].PropertyName != null)
                    {
                        object data = null;
                        if (parseProps[chunkIdx].Format == null)
                        {
                            //raw string
                            data = chunks[rowIdx][chunkIdx];
                        }
                        else
                        {
                            // The setter receives whatever object the Format's parse returns.
                            data = parseProps[chunkIdx].Format.parse(chunks[rowIdx][chunkIdx]);
                        }
                        setters[chunkIdx].setData(item, data);
                    }
                }
                result.Add(item);
            }
            return result;
        }

        //accessors

        public virtual IVersion Version
        {
            set { this.version = value; }
        }

        public virtual IDataChunker DataChunker
        {
            set { dataFormatter = value; }
        }

        public virtual IParseProperty[] ParseProperties
        {
            set
            {
                parseProps = value;
                maybeSetupMembers();
            }
        }

        public virtual Type TargetType
        {
            set
            {
                _targetClass = value;
                maybeSetupMembers();
            }
        }


        protected Type _targetClass;
        protected IVersion version;
        protected IDataChunker dataFormatter;
        protected IParseProperty[] parseProps;
        protected IMemeberSetter[] setters;
    }
}
