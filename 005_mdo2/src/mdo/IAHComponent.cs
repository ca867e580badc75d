/*
 * Declares a named, identifiable component with read/write values: a counter, header name, ICD
 * text, occurrence limit, time limit and two in-report flags. It also has read-only segment
 * strings and six read-only IsDisp flags. SubCompFile links it to an IAHCompFile, and SubItems
 * holds its IAHSubComp children.
 */
using System.Collections;
using System.Collections.Generic;

namespace veldania.med.mdo
{
	public interface IAHComponent : INamedIdentifiable
	{
		int CompCtr
		{
            get;
            set;
		}
		string ComponentSegment
		{
            get;
		}
		bool IsDispHdrName
		{
            get;
		}
		bool IsDispHLoc
		{
            get;
		}
		bool IsDispICDText
		{
            get;
		}
		bool IsDispOccLimit
		{
            get;
		}
		bool IsDispPrvNar
		{
            get;
		}
		bool IsDispTimeLimit
		{
            get;
		}
		string HdrName
		{
            set;
            get;
		}
		bool IsHLocInReport
		{
			set;
			get;
		}
		string ICDText
		{
            set;
            get;
		}
		int OccLimit
		{
            set;
            get;
		}
		bool IsPrvNarInReport
		{
			set;
			get;
		}
		string SegSub
		{
			get;
		}
		IAHCompFile SubCompFile
		{
			set;
            get;
		}
		/// <summary>
		/// The setter lets the whole list be replaced, not only edited in place.
		/// </summary>
		IList<IAHSubComp> SubItems
		{
			set;
			get;
		}
		string TimeLimit
		{
			set;
            get;
		}
	}
}
