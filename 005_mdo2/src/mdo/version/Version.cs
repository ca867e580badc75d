using System;
using veldania.med.garrolor.text;
using veldania.med.mdo.dao;

namespace veldania.med.mdo.version
{
    /// <summary>
    /// Distinguishes a version of a class or set of classes. Versions are numbered 
    /// in the following form:
    /// <br><br>
    /// 
    /// <code>&lt;major-version&gt; . &lt;minor-version&gt; .  &lt;revision   &gt;<br>
    ///       .  &lt;build-number&gt;
    /// </code><br><br>
    /// 
    /// <code>major-version</code> is the primary version of a software unit
    /// <code>minor-version</code> are sucessive generations of software built atop
    /// of the <code>major-version</code>.
    /// <code>revision</code> is for regularly patches to a software unit (such as
    /// ensuring a particular device driver works on a new release of the OS
    /// <code>build</code> a unique number to identify the specific build of the
    /// software unit.
    /// </summary>
    /// <version>  1.0</version>

    public class Version : IVersion
    {
        public static readonly Version EMPTY_VERSION = new Version(-1, -1, -1, -1);

        protected int _build;
        protected int _major;
        protected int _minor;
        protected int _rev;

        /// <summary>
        /// Default constructor produces an empty/invalid version
        /// </summary>
        public Version()
		{
		    _major = 0;
		    _minor = 0;
		    _rev = 0;
		    _build = 0;
		}

        /// <summary>
        /// Major.minor.revision.build dot (".") delim
        /// </summary>
        public Version(String versionString):this()
		{
            // Null input leaves 0.0.0.0.
            if (versionString == null) return;
            
            String[] octets = null;
            // always most sure cause of error?
            if (versionString.IndexOf((char)'.') < 0)
            {
                // With no dot, the whole string is the major part, so "7" gives 7.0.0.0.
                octets = new String[] { versionString };
            }
            else
            {
                octets = StringUtils.split(versionString, '.');
            }

		    int [] numOctets = new int[4];
		    for(int i = 0; i < octets.Length && i < numOctets.Length; i++){
                try{
                    // An unparseable part stays 0 and parsing carries on, so "1.x.3" gives
                    // 1.0.3.0.
                    numOctets[i] = System.Int32.Parse(octets[i].ToString());
			    } catch {
			        // just trunk a bad int -- might, for instance, be coming
			        // from somebody doing something non-standard...
			    }
			}
			_major = numOctets[0];
			_minor = numOctets[1];
			_rev = numOctets[2];
			_build = numOctets[3];
		}
		
		/// <summary>
		/// Version produced based upon numeric octets given
		/// </summary>
		public Version(int major, int minor, int revision, int build):this()
		{
            _major = major;
			_minor = minor;
			_rev = revision;
			_build = build;
		}


        /// <summary>
        /// Indicates whether given version is less than, equal to or greater than
        /// current version
        /// </summary>
        /// <param name="other">version you would like to compare against this version, i.e. compareVersion(ver2) will compare this <- with -> ver2</param>
        /// <returns>-1 if the passed object is not a version, otherwise negative if this version is lower than the passed version, 0 if equal, or positive if higher</returns>
        public virtual int CompareTo(object other)
        {
            // A non-version, null included, makes this one compare lower, so Equals is false for
            // it.
            if (!(other is IVersion))
            {
                return - 1;
            }
            
            IVersion t = (IVersion) other;

            if (_major == t.Major)
            {
                if (_minor == t.Minor)
                {
                    if (_rev == t.Revision)
                    {
                        return _build - t.Build;
                    }
                    return _rev - t.Revision;
                }
                return _minor - t.Minor;
            }
            return _major - t.Major;
        }

        /// <summary> Implementation of <code>IComparable</code>
        /// 
        /// <p><b>NOTE:</b> Hashcode/equals don't live together and this version is convinced it never really belonged in that
        /// camp.</summary>
        public override bool Equals(object other)
        {
            // Equal means all four parts match. This holds against any IVersion, not only this
            // class.
            return CompareTo(other) == 0;
        }

        /// <summary>build field</summary>
        public virtual int Build
        {
            get
            {
                return _build;
            }
            set
            {
                _build = value;
            }
        }

        public override int GetHashCode()
        {
            return (_major + _minor + _rev + _build);
        }

        /// <summary>major field</summary>
        public virtual int Major
        {
            get
            {
                return _major;
            }
            set
            {
                _major = value;
            }
        }

        /// <summary>minor</summary>
        public virtual int Minor
        {
            get
            {
                return _minor;
            }
            set
            {
                _minor = value;
            }
        }

        /// <summary>
        /// revision field
        /// </summary>
        public virtual int Revision
        {
            get
            {
                return _rev;
            }
            set
            {
                _rev = value;
            }
        }

        /// <summary>Pretty Print</summary>
        public override String ToString()
        {
            return _major + "." + _minor + "." + _rev + "." + _build;
        }
    }
}
