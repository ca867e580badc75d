/*
 * A principal with the fixed name 'vistaweb.entry' and a value the caller must supply; the
 * constructor throws ArgumentException for null, and the private constructor blocks creation
 * without a value.
 */
using System;
namespace veldania.med.vistaweb.data.meta
{
	/// <summary>
	/// Summary description for EntryPrincipal.
	/// </summary>
	public class EntryPrincipal : veldania.med.garrolor.security.IPrincipal
	{
		public const string NAME = "vistaweb.entry";
		protected string _value;

		private EntryPrincipal()
		{
		}

		public EntryPrincipal(string value)
		{
			_value = value;
			if (_value == null)
			{
				throw new ArgumentException("value string cannot be null");
			}
		}
		public virtual string Name
		{
			get
			{
				return NAME;
			}
		}
		public virtual string Value
		{
			get
			{
				return _value;
			}
		}
	}
}
