/*
 * Describes a data source through read-only properties: protocol, provider, modality, source,
 * vendor, version, user ID, password, permission, restriction and port. It gives the status both
 * as an int and as a string, and it has a test flag. Callers can read these values but cannot
 * change them through this interface.
 */
using System;
using veldania.med.garrolor.util;

namespace veldania.med.mdo
{
	/// <summary> * Exposes aspects of the data source for gui purposes etc.
	/// </summary>
	public interface IDataSource : IDescribable
	{
		string Protocol
		{
			get;
		}
        	string Provider
		{
			get;
		}
        	string Modality
		{
			get;
		}
        	string Source
		{
			get;
		}
        	string Uid
		{
			get;
		}
        	string Password
		{
			get;
		}
        	string Permission
		{
			get;
		}
        	string Restriction
		{
			get;
		}
        	string Vendor
		{
			get;
		}
        	string Version
		{
			get;
		}
        	int Status
		{
			get;
		}
        	string StatusString
		{
			get;
		}
        	int Port
		{
			get;
		}
        	bool IsTest
		{
			get;
		}
	}
}
