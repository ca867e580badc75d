using veldania.med.garrolor.util;

namespace veldania.med.mdo.text
{
	/// <summary> Date: May 21, 2006
	/// Time: 6:32:56 PM
	/// </summary>
	public class TextField : ITextField
	{
		protected string _text;

		public TextField()
		{
		}
		public TextField(string textValue) : this()
		{
			this._text = textValue;
		}

        public override bool Equals(object other)
        {
            if (!(other is ITextField)) return false;
            ITextField f = (ITextField) other;
            // Null-safe text comparison against any ITextField. The hash below gives 0 for null
            // text so that it stays consistent.
            return BeanUtil.equalsNullSafe(this._text, f.Text);
        }

	    public override int GetHashCode()
        {
            return _text != null ? _text.GetHashCode() : 0;
        }

        /// <summary>
        /// Returns the text field, which SHOULD be display text
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // May return null when no text was set.
            return _text;
        }

		/// <summary> Gets the Text</summary>
		/// <returns> the Text
		/// </returns>
        public virtual string Text
        {
            get { return _text; }
            set { _text = value; }
        }

    }
}
