/*
 * Holds a four-part version as strings, exposed both as properties for SOAP serialization and as
 * getter methods. Versions are compared part by part and printed in dotted form.
 */
using System;
using System.Xml.Serialization;

namespace veldania.med.soa.utils.service
{
    [SoapTypeAttribute("ServiceVersionVO", "java:veldania.med.soa.utils.service")]
	public class ServiceVersionVO 
	{
		private string major, minor, revision, build;

		public ServiceVersionVO(){}
		public ServiceVersionVO(string maj, string min, string rev, string bld)
		{
			major = maj; minor = min; revision = rev; build = bld;
		}


		public string majorVersion
		{
			get
			{
				return major;
			}
			set
			{
				major = value;
			}
		}

		public string minorVersion
		{
			get
			{
				return minor;
			}
			set
			{
				minor = value;
			}
		}

		public string revisionNumber
		{
			get
			{
				return revision;
			}
			set
			{
				revision = value;
			}
		}

		public string buildNumber
		{
			get
			{
				return build;
			}
			set
			{
				build = value;
			}
		}

		public string getMajorVersion() { return major; }

		public string getMinorVersion() { return minor; }

		public string getRevisionNumber() { return revision; }

		public string getBuildNumber() { return build; }

		public bool isCompatible(ServiceVersion _ServiceVersion)
		{
			return equals(_ServiceVersion);
		}

		public bool equals(ServiceVersion _ServiceVersion)
		{
			// object.Equals is not overridden here, so this shortcut is true only for the same
			// instance.
			if(Equals(_ServiceVersion))
				return true;

			// Parts compare as ordinal strings, so "01" and "1" differ. A null part on this
			// instance throws NullReferenceException.
			return
				major.Equals(_ServiceVersion.getMajorVersion()) &&
				minor.Equals(_ServiceVersion.getMinorVersion()) &&
				revision.Equals(_ServiceVersion.getRevisionNumber()) &&
				build.Equals(_ServiceVersion.getBuildNumber());
		}

		public override string ToString() {
			// Null parts print as empty, so major "1", minor null, revision "3" and build null
			// give "1..3.".
			return major + "." + minor + "." + revision + "." + build;
		}
	}
}
