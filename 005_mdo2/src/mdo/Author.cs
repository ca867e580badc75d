using System;

using veldania.med.garrolor.text;
using veldania.med.garrolor.util;
using veldania.med.mdo.person;

namespace veldania.med.mdo
{
	/// <summary>
	/// Author of report
	/// </summary>
	/// <remarks>
	/// <para>The possible constructor parameters in the XML.</para>
	/// <list type="table">
	///	<listheader>
	///		<term>name</term>
	///		<description>description</description>
	///	</listheader>
	///	<item><term>IdentifiableName</term><description>IdentifiableName</description></item>
	///	</list>
	/// </remarks>
	public class Author : AbstractNamedIdentifiable, IAuthor
	{
		protected string signature;

		/// <summary>
		/// The default constructor leaves id, name and signature null.
		/// </summary>
		public Author ()
		{
		}


		/// <summary>
		/// Constructs a new Author with given name.
		/// </summary>
		/// <param name="aName">name</param>
		public Author ( String aName) : this( null, aName, null ) {
		}
		
		
		/// <summary>
		/// Constructs a new Author with given id name and signature.
		/// </summary>
		/// <param name="anId">id</param>
		/// <param name="aName">name</param>
		/// <param name="aSignature">signature</param>
		public Author ( String anId, String aName, String aSignature ) : this () {
			// id is inherited; name and signature are fields of this hierarchy.
			this.id = anId;
			this.name = aName;
			this.signature = aSignature;
		}


		/// <summary>
		/// Compares this Author to another lexically by name.
		/// </summary>
		/// <param name="other">another Author.</param>
		/// <returns>less than, equal to, or greater than zero indicating this object is lexically
		/// less than, the same as, or greater than the other.</returns>
		public virtual int CompareTo ( object other ) {
			// Anything that is not an IAuthor, null included, compares as greater than this
			// Author.
			if( !(other is IAuthor) ) {
				return -1;
			}
			IAuthor otherAuthor = (IAuthor)other;
			
			// Order is by name, then id, then signature; each later field only breaks a tie.
			int returnValue = BeanUtil.compareNullSafe( this.name, otherAuthor.Name );
			if ( returnValue == 0 ) {
				returnValue = BeanUtil.compareNullSafe( this.id, otherAuthor.Id );
				if ( returnValue == 0 ) {
					returnValue = BeanUtil.compareNullSafe( this.signature, otherAuthor.Signature );
				}
			}
			return returnValue;
		}
		
		
		/// <summary>
		/// Compares this Author for equality to another. 
		/// </summary>
		/// <param name="other">another Author.</param>
		/// <returns>whether or not this Author equals the specified Author.</returns>
		public override bool Equals ( object other ) {
			// Any IAuthor implementation can be equal, provided name, id and signature all match.
			if( other is IAuthor && ( BeanUtil.equalsNullSafe( this.name, ((IAuthor)other).Name ) 
							&& BeanUtil.equalsNullSafe( this.id, ((IAuthor)other).Id ) 
							&& BeanUtil.equalsNullSafe( this.signature, ((IAuthor)other).Signature ) ) ) {
			  return true;
			}
			return false;
		}
		
		
		/// <summary>
		/// Gets the hashcode.
		/// </summary>
		/// <returns> the hashcode of this Author. </returns>
		public override int GetHashCode () {
			// The hash sums the same three fields that Equals compares, so equal authors hash
			// alike.
			int hashCode = BeanUtil.hashCodeNullSafe( this.name );
			hashCode = hashCode + BeanUtil.hashCodeNullSafe( this.id );
			hashCode = hashCode + BeanUtil.hashCodeNullSafe( this.signature );
			return hashCode;
		}

#region properties

		public string Signature
		{
			get {
				return this.signature;
			}
			set {
				this.signature = value;
			}
		}
#endregion
	}
}
