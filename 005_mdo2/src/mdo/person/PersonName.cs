/*
 * Holds a person's name as five settable parts that are compared, hashed and printed together.
 * Equality and the hash code cover the same five parts, so a name used as a dictionary key must
 * not change afterwards.
 */
using System;
using veldania.med.garrolor.util;
using veldania.med.garrolor.util.collections;
using veldania.med.mdo.parsing.format;

namespace veldania.med.mdo.person
{
	/// <summary>
	/// A person's name: prefixes, first, middle names, last and suffixes. It prints as "LAST,FIRST MIDDLE,SUFFIX".
	/// </summary>
	[Serializable]
	public class PersonName : IPersonName
	{
		protected string lastName;
		protected string firstName;
		protected string[] middleNames;
		protected string[] prefixes;
		protected string[] suffixes;

		public PersonName()
		{
		}

		public PersonName(string last, string first)
		{
			lastName = last;
			firstName = first;
		}

		/// <summary>
		/// The three arrays are stored as the caller's references, not copied, so later changes to
		/// them change this name and its hash.
		/// </summary>
		public PersonName(string[] prefixes, string first, string[] middles, string last, string[] suffixes)
			: this(last, first)
		{
			this.prefixes = prefixes;
			this.middleNames = middles;
			this.suffixes = suffixes;
		}

		public virtual string LastName
		{
			get { return lastName; }
			set { lastName = value; }
		}

		public virtual string FirstName
		{
			get { return firstName; }
			set { firstName = value; }
		}

		public virtual string[] MiddleNames
		{
			get { return middleNames; }
			set { middleNames = value; }
		}

		public virtual string[] Prefixes
		{
			get { return prefixes; }
			set { prefixes = value; }
		}

		public virtual string[] Suffixes
		{
			get { return suffixes; }
			set { suffixes = value; }
		}

		/// <summary>
		/// Any IPersonName with matching last, first, middle, prefix and suffix parts counts as
		/// equal, not only a PersonName.
		/// </summary>
		public override bool Equals(object other)
		{
			IPersonName name = other as IPersonName;
			return name != null && BeanUtil.equalsNullSafe(lastName, name.LastName)
				&& BeanUtil.equalsNullSafe(firstName, name.FirstName)
				&& ArrayUtils.arraysEqual(middleNames, name.MiddleNames)
				&& ArrayUtils.arraysEqual(prefixes, name.Prefixes)
				&& ArrayUtils.arraysEqual(suffixes, name.Suffixes);
		}

		/// <summary>
		/// Sums the hashes of the same five parts that Equals compares, so equal names give equal
		/// hashes.
		/// </summary>
		public override int GetHashCode()
		{
			return BeanUtil.hashCodeNullSafe(lastName) + BeanUtil.hashCodeNullSafe(firstName)
				+ ArrayUtils.hashCode(middleNames) + ArrayUtils.hashCode(prefixes) + ArrayUtils.hashCode(suffixes);
		}

		public override string ToString()
		{
			// A new format object is built on each call.
			return new DefaultPersonNameFormat().formatText(this);
		}
	}
}
