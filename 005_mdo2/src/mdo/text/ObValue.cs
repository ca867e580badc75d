/*
 * Holds an observation value as text plus a declared type: string, int, double or blood pressure.
 * The text is parsed lazily into numbers for comparison. Setting Text or ValueType clears the
 * evaluated flag, and the next read of IsValid runs EvaluateValue. That run records whether the
 * text parses for its type and caches the parsed int, double, or systolic and diastolic pair.
 * Equals, GetHashCode and CompareTo use the cached numbers when the value is valid and fall back
 * to the text otherwise. The CreateNew factories build values that are already evaluated.
 */
using System;
using veldania.med.garrolor.util;
using veldania.med.garrolor.text;

namespace veldania.med.mdo.text
{
    public class ObValue : ITextBasedField
	{

	    public const string STRING_TYPE = "str";
        public const string DOUBLE_TYPE = "double";
		public const string INT_TYPE = "int";
        public const string BP_TYPE = "bp";
        /// <summary>
        /// CompareTo uses this tolerance to treat two doubles as equal, while EqualsObValue uses
        /// its own tolerance of 0.0001.
        /// </summary>
        public const double EFFECTIVE_ZERO = 0.0000000001;

        //constructors
        public ObValue()
		{
		}

		/// <summary>
		/// Both setters run and each clears the evaluated state, so validity is worked out on first
		/// use.
		/// </summary>
		public ObValue(string valType, string aVal)
        {
            ValueType = valType;
            Text = aVal;
		}

        /// <summary>
        /// String values are always valid, so the value is marked evaluated up front.
        /// </summary>
        public static ObValue CreateNewStringValue(string aVal)
        {
            ObValue ob = new ObValue(STRING_TYPE, aVal);
            ob._evaluated = true;
            ob._valid = true;
            return ob;
        }

        public static ObValue CreateNewDoubleValue(double aVal)
        {
            // The text comes from the double's ToString, while the cached number is the exact
            // argument, so no parse is needed.
            ObValue ob = new ObValue(DOUBLE_TYPE, aVal.ToString());
            ob.doubleValue = aVal;
            ob._evaluated = true;
            ob._valid = true;
            return ob;
        }

        public static ObValue CreateNewIntValue(int aVal)
        {
            ObValue ob = new ObValue(INT_TYPE, aVal.ToString());
            ob._intValue = aVal;
            ob._evaluated = true;
            ob._valid = true;
            return ob;
        }

        public static ObValue CreateNewBpValue(string bpVal)
        {
            // Blood pressure text is evaluated at once, so the systolic and diastolic numbers are
            // cached before first use.
            ObValue ob = new ObValue(BP_TYPE, bpVal);
            ob.EvaluateValue();
            return ob;
        }

        public virtual string Text
        {
            get { return _value; }
            set
            {
                _value = value;
                _evaluated = false;
            }
        }

        public virtual string ValueType
        {
            get { return _valueType; }
            set
            {
                // Any value other than double, int or bp, including null or an unknown name, is
                // stored as str; for example, float becomes str.
                _valueType = null;
                if(DOUBLE_TYPE.Equals(value) || INT_TYPE.Equals(value)
                        || BP_TYPE.Equals(value))
                {
                    _valueType = value;
                }
                if(_valueType == null)
                {
                    _valueType = STRING_TYPE;
                }
                _evaluated = false;
            }
        }

        public virtual bool IsValid
        {
            get 
            {
                // Evaluation runs only when Text or ValueType has changed since the last run.
                if(!_evaluated)
                {
                    EvaluateValue();
                }
                return _valid;
            }
        }

		public virtual bool EqualsObValue(ObValue that)
		{
			// Two values whose validity differs are never equal.
			if ((that == null) || that.IsValid != IsValid)
            {
                return false;
            }
            // When both values are valid and of the same numeric type, their numbers are compared:
            // ints exactly, doubles within 0.0001, and blood pressures by both systolic and
            // diastolic. In every other case, including strings and differing types, the texts are
            // compared.
            if (IsValid && BeanUtil.equalsNullSafe(ValueType, that.ValueType))
            {
                if (INT_TYPE.Equals(ValueType))
                {
                    return (_intValue == that._intValue);
                }
                if (DOUBLE_TYPE.Equals(ValueType))
                {
                    return (Math.Abs(doubleValue - that.doubleValue) < 0.0001);
                }
                if (BP_TYPE.Equals(ValueType))
                {
                    return (_intValue == that._intValue) && (_otherValue == that._otherValue);
                }
            }
            return (BeanUtil.equalsNullSafe(Text, that.Text));
		}

		public override bool  Equals(object obj)
		{
			return ((obj is ObValue) && EqualsObValue((ObValue) obj));
		}

		/// <summary>
		/// A valid int hashes to the int itself, and a valid blood pressure to systolic plus
		/// diastolic, so 120 over 80 gives 200. Invalid values and strings hash their text.
		/// </summary>
		public override int  GetHashCode()
		{
            if (INT_TYPE.Equals(ValueType))
            {
                if (IsValid)
                {
                    return _intValue;
                }
                return BeanUtil.hashCodeNullSafe(Text);
            }
            if (DOUBLE_TYPE.Equals(ValueType))
            {
                if (IsValid)
                {
                    return doubleValue.GetHashCode();
                }
                return BeanUtil.hashCodeNullSafe(Text);
            }
            if (BP_TYPE.Equals(ValueType))
            {
                if (IsValid)
                {
                    return _intValue + _otherValue;
                }
                return BeanUtil.hashCodeNullSafe(Text);
            }

            //else it is a string type or unknown value type
			return BeanUtil.hashCodeNullSafe(Text);
		}

		/// <summary>
		/// Orders invalid values before valid ones, then by type name, then by number. Two invalid
		/// values compare by text, ignoring case. Against anything that is not an ObValue, this
		/// value always sorts after it.
		/// </summary>
		public virtual int CompareTo(object other)
		{
			if (other is ObValue)
			{
                ObValue that = (ObValue)other;

                if (!IsValid && that.IsValid)
                {
                    return - 1;
                }
                if (IsValid && !that.IsValid)
                {
                    return 1;
                }
                if (!IsValid && !that.IsValid)
                {
                    return StringUtils.compareToIgnoreCase(Text, that.Text);
                }

                if (ValueType == null)
                {
                    if (that.ValueType != null)
                    {
                        return -1;
                    }
                }
                else
                {
                    int v = ValueType.CompareTo(that.ValueType);
                    if (v != 0)
                    {
                        return v;
                    }
                }

                if (INT_TYPE.Equals(ValueType))
                {
                    return _intValue - that._intValue;
                }
                if (DOUBLE_TYPE.Equals(ValueType))
                {
                    double check = doubleValue - that.doubleValue;
                    // Doubles closer than EFFECTIVE_ZERO count as equal; otherwise the sign of the
                    // difference decides the order.
                    if (Math.Abs(check) < EFFECTIVE_ZERO)
                    {
                        return 0;
                    }
                    if (check < 0.0)
                    {
                        return - 1;
                    }
                    return 1;
                }
                if (BP_TYPE.Equals(ValueType))
                {
                    // Blood pressures order by systolic first and by diastolic only when the
                    // systolic values match, so 120 over 80 sorts before 120 over 90.
                    if (_intValue != that._intValue)
                    {
                        return _intValue - that._intValue;
                    }
                    return _otherValue - that._otherValue;
                }
                return StringUtils.compareToIgnoreCase(Text, that.Text);
			}

            return 1;
		}



        protected virtual void EvaluateValue()
        {
            string typ = ValueType;
            // Validity starts false on each run, so a failed parse leaves the value invalid while
            // the old cached number stays in place.
            _valid = false;
            if (typ == null || STRING_TYPE.Equals(typ))
            {
                _valid = true;
            }
            else if (INT_TYPE.Equals(typ))
            {
                try
                {
                    // Int32.Parse and Double.Parse use the current culture. Any failure, including
                    // null text, is swallowed and simply leaves the value invalid.
                    _intValue = Int32.Parse(Text);
                    _valid = true;
                }
                catch
                {
                }
            }
            else if (DOUBLE_TYPE.Equals(typ))
            {
                try
                {
                    doubleValue = Double.Parse(Text);
                    _valid = true;
                }
                catch
                {
                }
            }
            else if (BP_TYPE.Equals(typ))
            {
                // Blood pressure validity and numbers come from BloodPressureText, with systolic
                // stored in _intValue and diastolic in _otherValue.
                BloodPressureText bpText = new BloodPressureText(Text);
                if (bpText.IsValid)
                {
                    _valid = true;
                    _intValue = bpText.Systolic;
                    _otherValue = bpText.Diastolic;
                }
            }

            _evaluated = true;
        }


        //values
        protected volatile string _value;

        /// <summary>
        /// mutable, a designated/descriptive string indicating what this value may be
        /// provided in filter as a tool to help an agent know what kind of conversions are necessary
        /// to do a "size" comparison.
        /// If sizing filters can treat this as a "string" rule, then this can be null
        /// must be "int" if this is to be treated as an int and must parse into an int
        /// must be "double" if this is to be treated as a double and must parse into a double
		/// must be "bp" if this is to be treated as a blood pressure and must parse into such (i.e. into a BloodPressure object)
        /// </summary>
        protected volatile string _valueType = STRING_TYPE;
        protected volatile bool _valid;
		protected volatile bool _evaluated;
        protected volatile int _intValue;
        protected volatile int _otherValue;
        protected double doubleValue;
    }
}
