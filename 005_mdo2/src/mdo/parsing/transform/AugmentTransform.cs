using System;
using veldania.med.garrolor.text;

namespace veldania.med.mdo.parsing.transform
{
    /// <summary>
    /// Formats data by appending pre-defined prefix and post-fix strings.
    /// </summary>
    public class AugmentTransform : ITransformable
    {
        //constructor

        /// <summary>
        /// <c>AugmentTransform</c> constructor.
        /// </summary>
        public AugmentTransform()
        {
        }

        //methods

        /// <summary>
        /// Applies an augmenting transformation to a data object. The object is formatted
        /// using the <see cref="veldania.med.mdo.parsing.transform.AugmentTransform.ResultPattern">
        /// ResultPattern</see> format descriptor. 
        /// </summary>
        /// <param name="item">The object to be transformed</param>
        /// <returns>The transformed object. The object's <code>toString()</code> method is
        /// called on the transformed string.</returns>
        public virtual object transform(object item)
        {
            // With IsNullIgnored, which defaults to true, null is returned unchanged. Otherwise
            // String.Format renders null as empty text. ResultPattern must be set, because
            // String.Format throws on a null format. Pattern "[{0}]" with 5 gives "[5]". Any
            // placeholder above {0} throws FormatException, since only one argument is passed.
            if (IsNullIgnored && item == null)
            {
                return item;
            }
            return String.Format(ResultPattern, item);
        }

        //properties

        /// <summary>
        /// Gets/Sets the flag indicating whether the transformation should process or ignore
        /// <cref="System.Null">nulls</cref>.
        /// </summary>
        public virtual bool IsNullIgnored
        {
            get 
            {
                return _ignoreNulls;
            }
            set
            {
                _ignoreNulls = value;
            }
        }

        /// <summary>
        /// Gets/Sets the result pattern format descriptor. This is the pattern used to format
        /// the result of the transformation. 
        /// </summary>
        public virtual string ResultPattern
        {
            get 
            {
                return _resultPattern;
            }
            set
            {
                _resultPattern = value;
            }
        }

        protected bool _ignoreNulls = true;
        protected string _resultPattern = null;
    }
}
