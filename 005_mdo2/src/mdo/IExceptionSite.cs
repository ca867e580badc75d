/*
 * Declares a read-only pairing of an exception, an ISite and an IMdoDate last-seen date.
 */
using System;
using veldania.med.mdo.dates;
using veldania.med.mdo.site;

namespace veldania.med.mdo
{
	public interface IExceptionSite
	{
		System.Exception Exception
		{
			get;
		}
		IMdoDate LastSeenDate
		{
			get;
		}
		ISite Site
		{
			get;
		}
	}
}
