/*
 * Holds the settings of one data source of a site as plain fields behind virtual properties.
 * Protocol, Modality, Source, Port, IsTest and Description can be set through their properties.
 * The rest have only getters, so only code inside this class or a type derived from it can change
 * them.
 */
using System;

namespace veldania.med.mdo
{
	/// <summary>
	/// Where and how a site's data is read: protocol, modality, host (Source) and port (-1 for the protocol's default).
	/// </summary>
	[Serializable]
	public class DataSource : IDataSource
	{
		protected string protocol;
		protected string provider;
		protected string modality;
		protected string source;
		protected string uid;
		protected string password;
		protected string permission;
		protected string restriction;
		protected string vendor;
		protected string version;
		/// <summary>
		/// Status is kept as a number, with its text form in a separate field; neither has a
		/// setter.
		/// </summary>
		protected int status;
		protected string statusString;
		protected int port = -1;
		/// <summary>
		/// isTest starts as false, so a source counts as a live one until IsTest is set.
		/// </summary>
		protected bool isTest;
		protected string description;

		public virtual string Protocol {
			get { return protocol; }
			set { protocol = value; }
		}
		public virtual string Provider {
			get { return provider; }
		}
		public virtual string Modality {
			get { return modality; }
			set { modality = value; }
		}
		public virtual string Source {
			get { return source; }
			set { source = value; }
		}
		public virtual string Uid {
			get { return uid; }
		}
		public virtual string Password {
			get { return password; }
		}
		public virtual string Permission {
			get { return permission; }
		}
		public virtual string Restriction {
			get { return restriction; }
		}
		public virtual string Vendor {
			get { return vendor; }
		}
		public virtual string Version {
			get { return version; }
		}
		public virtual int Status {
			get { return status; }
		}
		public virtual string StatusString {
			get { return statusString; }
		}
		public virtual int Port {
			get { return port; }
			set { port = value; }
		}
		public virtual bool IsTest {
			get { return isTest; }
			set { isTest = value; }
		}
		public virtual string Description {
			get { return description; }
			set { description = value; }
		}
	}
}
