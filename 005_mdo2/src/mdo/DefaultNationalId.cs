/*
 * Wraps a raw national identifier string and bases ordering, equality and hashing on that string
 * alone. It also carries a settable sensitivity flag that none of those operations consult. Text
 * and RawNationalId read and write the same field, so either one can change the identifier.
 */
using System;
using veldania.med.garrolor.util;
using veldania.med.mdo.text;

namespace veldania.med.mdo{

    public class DefaultNationalId : INationalId {

        protected string _rawId;
        protected bool sensitive = false;

        public DefaultNationalId (string rawNationalId)
        {
            RawNationalId = rawNationalId;
        }

        /// <summary>
        /// Orders a null argument below this instance and a non-INationalId above it. Both raw ids
        /// map null to "" before BeanUtil.compareNullSafe compares them, so a null id sorts like an
        /// empty one.
        /// </summary>
        public virtual int CompareTo(Object other) {
            if (other == null) {
                return 1;
            }

            if (!(other is INationalId)) {
                return -1;
            }

            string otherSsn = ((INationalId)other).RawNationalId;
            string thisSsn = _rawId;

            if (thisSsn == null) {
                thisSsn = "";
            }

            if (otherSsn == null) {
                otherSsn = "";
            }

            return BeanUtil.compareNullSafe(thisSsn, otherSsn);
        }

        /// <summary>
        /// Accepts any INationalId, not only this class, and compares the raw ids null-safely,
        /// matching the field GetHashCode uses.
        /// </summary>
        public override bool Equals(Object other) {
            return other is INationalId && BeanUtil.equalsNullSafe(_rawId, ((INationalId)other).RawNationalId);
        }

        public virtual bool IsSensitive
        {
            get { return sensitive; }
            set { sensitive = value; }
        }
	
        public virtual string RawNationalId {
            get {
                return _rawId;
            }

            set {
                _rawId = value;
            }
        }

        /// <summary>
        /// Hashes the same raw string that Equals compares, and gives 0 for a null id so equal
        /// objects share a hash.
        /// </summary>
        public override int GetHashCode() {
            return _rawId != null ? _rawId.GetHashCode(): 0;
        }

        public override string ToString() {
            return _rawId;
        }

        public virtual string Text {
            get {
                return _rawId;
            }

            set {
                RawNationalId = value;
            }
        }
    }
}
