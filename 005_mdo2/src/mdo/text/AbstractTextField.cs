using System;
using veldania.med.garrolor.util;

namespace veldania.med.mdo.text
{
	/// <summary> This object is roughly equivalent to a field in a delimiter-separated
	/// datastream.  Since these delimited values were originally plain texts, this
	/// class mainly wraps text information.  However, these fields may carry
	/// lots of information, including things like dates, so additional assumsptions
	/// must be made about subclasses.  This class is roughly equivalent to a cell
	/// in a spreadsheet or a field in a database record.
	/// </summary>
	/// <version>  0.1</version>
    [System.Serializable]
    public abstract class AbstractTextField : TextField, ITextBasedField, IComparable
    {
        /// <summary>
        /// Only subclasses can change this. True means the text was parseable, not that it is
        /// non-empty.
        /// </summary>
        protected bool valid = true;
        #region IComparable Members

        public virtual int CompareTo(object other)
        {
            // This field sorts before anything that is not an ITextField, null included. Null text
            // compares as "", and string.CompareTo is culture-sensitive.
            if (!(other is ITextField)) return -1;
            ITextField tf = (ITextField)other;
            string ourText = Text;
            string otherText = tf.Text;
            if (ourText == null) ourText = "";
            if (otherText == null) otherText = "";
            return ourText.CompareTo(otherText);
        }

        #endregion


        /// <summary> To see if two fields from could possibly be the same.
        /// 
        /// </summary>
        /// <param name="oldValues">
        /// </param>
        /// <returns> boolean
        /// </returns>
        public override bool Equals(object item)
        {
            if (!(item is ITextBasedField)) return false;
            ITextBasedField tbf = (ITextBasedField) item;
            // Equal only when validity and text both match. The hash uses text alone, which stays
            // consistent because equal fields have equal text.
            return this.IsValid == tbf.IsValid && BeanUtil.equalsNullSafe(Text, tbf.Text);
        }

        public override int GetHashCode()
        {
            return BeanUtil.hashCodeNullSafe(Text);
        }

		/// <returns> true or false  indicating wether the field was parseable (not if it was empty)
		/// </returns>
		public virtual bool IsValid
		{
			get { return valid;}
		}

        /// <summary> Reads the entire field.  May be different from getValue.  For instance, demographic data may have both the value and the table information.  This method reads both the table and value.
        /// 
        /// </summary>
        /// <returns> The string that represents an unparsed form of this field.
        /// </returns>

        public override string Text
        {
            get { return base.Text; }
        }
	}
}
