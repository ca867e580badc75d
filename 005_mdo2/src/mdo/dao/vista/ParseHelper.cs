/*
 * Turns caret-delimited text from remote calls into mdo domain objects: lab and clinical reports,
 * medications, notes, patients, users, alerts and vitals. Most report parsers read lines one at a
 * time and take the first caret field as an integer record type. Type 1 is a header that stores
 * the object in progress and starts a new one; other types set fields or append text, and the last
 * object is stored after the loop. Progress notes then go through setupIDAddendums and
 * setupTreePaths, which link notes through maps filled while parsing. MixedCaseHelper recases
 * names, then applies the paired SearchChars and ReplaceChars tables.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Collections;
using System.Text;

using veldania.med.garrolor.text;
using veldania.med.garrolor.util;
using veldania.med.garrolor.util.collections;
using veldania.med.mdo;
using veldania.med.mdo.dates;
using veldania.med.mdo.parsing;
using veldania.med.mdo.person;
using veldania.med.mdo.site;
using veldania.med.mdo.text;
using veldania.med.mdo.version;


namespace veldania.med.mdo.dao.vista
{
	/// <summary>
	/// Holds only static methods. The only static state is the SearchChars and ReplaceChars tables
	/// read by MixedCaseHelper, so the parsers keep nothing between calls and each call builds its
	/// own objects and collections.
	/// </summary>
	public class ParseHelper
	{
		/// <summary>
		/// Reads one sub-component per line as id^name and mixed-cases the name, so each line needs
		/// at least two caret fields. Null or empty input returns null. The list is created only
		/// when the first line is read, so this method never returns an empty list.
		/// </summary>
		public static IList<IAHSubComp> GetAhSubComps(String data) {
			if (data == null || data.Length < 1) return null;
			
			StringReader stringReader = new StringReader(data);
			
			IList<IAHSubComp> result = null;
			String line = null;
			while ((line = stringReader.ReadLine()) != null) {
				String[] row = StringUtils.split(line, StringUtils.CARROT);
				AHSubComp cur = new AHSubComp();
				cur.Id = row[0];
				cur.Name = MixedCaseHelper(row[1]);
				if (result == null) {
					result = new List<IAHSubComp>();
				}
				result.Add(cur);
			}
			
			return result;
		}
		
		public static IAHComponent GetAhComponent(String data) {		
			AHComponent result = new AHComponent();
			
			// Expects at least eight caret fields, since cells[0] through cells[7] are all read.
			// Each optional field from the third on sets its value together with a matching IsDisp
			// flag, so a blank field leaves both the value and the flag at their defaults.
			String[] cells = StringUtils.split(data, StringUtils.CARROT);
			//item 1 is ien (internal entry number)
			result.Id = cells[0];

			//item 2 is unique name
			//Because that name can have qualifiers contained in
			//brackets, we need to snip the brackets off to
			//mixed case the name, and then put the qualifier
			//back on.
			int qualifierBegin = cells[1].IndexOf('[');
			// Only the part before the first '[' is recased, and the qualifier is appended
			// unchanged. For example, 'BLOOD PRESSURE [ADULT]' becomes 'Blood Pressure ' plus
			// '[ADULT]'.
			if (qualifierBegin < 0) {
				//no qualifier
				result.Name = MixedCaseHelper(cells[1]);
			}
			else {
				//has qualifier
				result.Name = MixedCaseHelper(cells[1].Substring(0, qualifierBegin)) + cells[1].Substring(qualifierBegin);
			}

			//item 3 is frequency
			if (cells[2].Length > 0) {
				// IsDispOccLimit is set after the parse, so a non-numeric frequency such as 'ONCE'
				// throws before either property changes and the exception is discarded. The
				// component then shows no occurrence limit.
				try {
					result.OccLimit = int.Parse(cells[2]);
					result.IsDispOccLimit = true;
				}
				catch {
					//not an int we do not need to do anything
				}
			}

			//item 4 is time limit
			if (cells[3].Length > 0) {
				result.TimeLimit = cells[3];
				result.IsDispTimeLimit = true;
			}

			//item 5 is header name
			if (cells[4].Length > 0) {
				result.HdrName = cells[4];
				result.IsDispHdrName = true;
			}

			
			//item 6 is show hospital loc (y/n)
			if (cells[5].Length > 0) {
				// Any non-blank value marks the location option as displayed, but only 'y' or 'Y'
				// puts it in the report. A value of 'n' or any other text gives IsDispHLoc true
				// with IsHLocInReport false.
				result.IsDispHLoc = true;
				result.IsHLocInReport = StringUtils.equalsNullSafeIgnoreCase("y", cells[5]);
			}

			
			//item 7 is icd text
			if (cells[6].Length > 0) {
				result.ICDText = cells[6];
				result.IsDispICDText = true;
			}

			//item 8 is show provider narrative (y/n)
			if (cells[7].Length > 0) {
				// Uses the same two-flag rule as the hospital location field: a non-blank value is
				// displayed, and only a case-insensitive 'y' includes the provider narrative.
				result.IsPrvNarInReport = StringUtils.equalsNullSafeIgnoreCase("y", cells[7]);
				result.IsDispPrvNar = true;
			}

			return result;
		}
		
		/// <summary>
		/// Builds labs of the runtime type clazz, which must extend AbstractBasicLab and have a
		/// public parameterless constructor, so Cytology and SurgicalPathology share one parser.
		/// Each line is split only at its first caret, so the value may itself contain carets. Type
		/// 1 starts a lab; types 2 to 4 set date, specimen and accession number. Description text
		/// comes from type 5 for "VISTA" or type 10 for "FHIE". Every non-header line assumes a
		/// header came before it. Null input or input with only blank lines returns null.
		/// </summary>
		public static IList fillLabs(string inData, String protocol, Type clazz, bool detailAvailable)
		{
			if (inData == null) return null;
			IList returnList = null;
			AbstractBasicLab lab = null;
			
			StringReader stringReader = new StringReader(inData);
			string line = null;
			
			while ((line = stringReader.ReadLine()) != null)
			{
				if (!"".Equals(line.Trim()))
				{
					// Lines with no caret are ignored. Otherwise the text before the first caret
					// must parse as an integer, or Convert.ToInt32 throws.
					int windowsFile = line.IndexOf(StringUtils.CARROT);
					if (windowsFile >= 0)
					{
						int type = Convert.ToInt32(line.Substring(0, (windowsFile) - (0)));
						string cell = line.Substring(windowsFile + StringUtils.CARROT.Length);
						// Empty type and argument arrays select, and then call, the parameterless
						// constructor of clazz.
						System.Type[] argTypes = new System.Type[0];
						System.Object[] argValues = new System.Object[0];
						switch (type)
						{
							
							case 1:  
								// The previous lab is stored only when the next header arrives;
								// the last one is stored after the loop.
								if (lab != null)
								{
									if (returnList == null)
									{
										returnList = new ArrayList();
									}
									returnList.Add(lab);
								}
								// Either a failing constructor, or GetConstructor finding none and
								// returning null, surfaces as an Exception with the message 'could
								// not create a lab object' and the original as its inner
								// exception.
								try
									{
										lab = (AbstractBasicLab) clazz.GetConstructor(argTypes).Invoke(argValues);
									}
								catch (Exception ex) {
									throw new Exception("could not create a lab object", ex);
								}

								// The header value must hold the facility and site id separated by
								// StringUtils.SEMICOLON, since parts[1] is read without a length
								// check.
								string[] parts = StringUtils.split(cell, StringUtils.SEMICOLON);
								lab.Facility = parts[0];
								lab.SiteId = parts[1];
								lab.Protocol = protocol;
								lab.IsDetailAvailable = detailAvailable;
							
								break;
							
							case 2:  
								// An empty date value uses continue, which skips to the next input
								// line rather than just leaving the switch, so CollectionDate
								// keeps its previous value.
								if (cell.Length < 1) continue;
								lab.CollectionDate = MdoDateUtil.DateTimeString2MDOTimestamp(cell);
							
								break;
							
							case 3:  
								lab.Specimen = cell;
								break;
							
							case 4:  
								lab.AccessionNumber = cell;
								break;
							
							case 5:  
								
								// Type 5 text lines count only for protocol "VISTA"; for other
								// protocols, continue moves to the next line. Lines are joined
								// with '\n' and no trailing newline, so '5^A' then '5^B' give
								// 'A\nB'.
								if (!protocol.Equals("VISTA"))
									continue;
								if (lab.Description == null || "".Equals(lab.Description))
								{
									lab.Description = cell;
								}
								else
								{
									lab.Description = lab.Description + "\n" + cell;
								}
							
								
								break;
							
							case 10: 
								
                                
								// Type 10 lines feed the description only when the protocol is
								// "FHIE", using the same joining as type 5. For any other protocol
								// the line is ignored.
								if (protocol.Equals("FHIE"))
								{
									if (lab.Description == null || "".Equals(lab.Description))
									{
										lab.Description = cell;
									}
									else
									{
										lab.Description = lab.Description + "\n" + cell;
									}
								}
							
								
								break;
						}
					}
				}
			}

			if (lab != null)
			{
				if (returnList == null)
				{
					// When only one lab was parsed, returnList is still null here. A
					// Spring.Collections.LinkedList then holds that lab, instead of the ArrayList
					// used when several labs were found.
					returnList = new Spring.Collections.LinkedList();
				}
				returnList.Add(lab);
			}
			return returnList;
		}
		
		/// <summary>
		/// Keeps, in input order, the entries whose Releaser compares unequal to '\n' under
		/// BeanUtil.compareNullSafe. The first pass counts them; the second copies them into a
		/// scratch array as long as the list. The result is trimmed to the count, or null when none
		/// qualify. Each element must be a Cytology, because the first pass casts to that class.
		/// Example: releasers '\n', 'A', 'B' give a two-element array holding the second and third
		/// entries.
		/// </summary>
		public static ICytology[] filterCytology(IList list)
		{
			int count = 0;
			int fullCount = 0;
			bool realFinding = false;
			for (int i = 0; i < list.Count; i++)
			{
				if (BeanUtil.compareNullSafe(((Cytology) list[i]).Releaser, "\n") != 0)
				{
					fullCount++;
				}
			}
			ICytology[] resLabs = new ICytology[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				if (BeanUtil.compareNullSafe(((ICytology)list[i]).Releaser, "\n") != 0)
				{
					resLabs[count] = (ICytology)list[i];
					realFinding = true;
					count++;
				}
			}
			// realFinding is true exactly when count, which equals fullCount, is above zero, so
			// the copy below never reads an unfilled slot.
			if (realFinding)
			{
				ICytology[] finLabs = new ICytology[fullCount];
				for (int i = 0; i < fullCount; i++)
				{
					finLabs[i] = resLabs[i];
				}
				return finLabs;
			}
			return null;
		}

		/// <summary>
		/// Removes, in place, reports whose Timestamp lies before the start or after the end of the
		/// interval widened to whole days. Reports with a null Timestamp are kept. The interval
		/// must not be null, since widenQueryDays reads its dates.
		/// </summary>
		protected static void filterRadiologyList(IList  recList, mdo.dates.ITimeInterval interval)
		{
			interval = widenQueryDays(interval);
			//remove before time interval because 
			//request did not filter by begin date
			int i = 0;
			// i advances only when nothing is removed, because RemoveAt shifts the following item
			// into slot i and that item must be checked next.
			while (i < recList.Count ) {
				RadiologyReport irpt = (RadiologyReport) recList[i];
				if (irpt.Timestamp != null) {
					if (irpt.Timestamp.CompareTo(interval.FromDate) < 0 || irpt.Timestamp.CompareTo(interval.ToDate) > 0) {
						recList.RemoveAt(i);
						continue;
					}
				}
				i++;
			}
		}

		/// <summary>
		/// Applies the same filter as filterCytology to surgical pathology. Entries whose Releaser
		/// compares unequal to '\n' are copied in order into an array sized to their count, and
		/// null is returned when there are none. Both passes cast through the ISurgicalPathology
		/// interface.
		/// </summary>
		public static ISurgicalPathology[] filterSurgPath(IList list)
		{
			int count = 0;
			int fullCount = 0;
			bool realFinding = false;
			for (int i = 0; i < list.Count; i++)
			{
				if (BeanUtil.compareNullSafe(((ISurgicalPathology)list[i]).Releaser, "\n") != 0)
				{
					fullCount++;
				}
			}
			ISurgicalPathology[] resLabs = new ISurgicalPathology[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				if (BeanUtil.compareNullSafe(((ISurgicalPathology)list[i]).Releaser, "\n") != 0)
				{
					resLabs[count] = (ISurgicalPathology)list[i];
					realFinding = true;
					count++;
				}
			}
			if (realFinding)
			{
				ISurgicalPathology[] finLabs = new ISurgicalPathology[fullCount];
				for (int i = 0; i < fullCount; i++)
				{
					finLabs[i] = resLabs[i];
				}
				return finLabs;
			}
			return null;
		}
		
		/// <summary>
		/// Puts a single '\n' between the old and new text and none at the end: null and 'a' give
		/// 'a', then 'a' and 'b' give 'a\nb'. This differs from the field + value + '\n' pattern
		/// used by most parsers here, which leaves a trailing newline.
		/// </summary>
		protected static String getCrAppendedString(String oldString, String newLine)
		{
			StringBuilder result = new StringBuilder();
			if (oldString != null)
			{
				result.Append(oldString);
				result.Append('\n');
			}
			result.Append(newLine);
            return result.ToString();
		}
		
		/// <summary>
		/// Builds a placeholder prescription flagged IsErrorEntry, with name and status 'ERROR',
		/// empty text fields, a default DoubleText cost, and all three dates set to one shared
		/// MdoDate instance. Text records the requested interval, or 'null' when none was given.
		/// SiteId is set only for a non-null site.
		/// </summary>
		protected static IRxop getErrorRxop(mdo.dates.ITimeInterval time, string protocol, mdo.site.ISite site)
		{
			Rxop result = new Rxop();
			MdoDate noDate = new MdoDate("========");
			result.Cost = new DoubleText();
			result.IsErrorEntry = true;
			result.ExpireOrCancelDate = noDate;
			result.Facility = SiteHelper.GetSiteNameMF(site);
			result.IssueDate = noDate;
			result.LastFillDate = noDate;
			result.Name = "ERROR";
			result.OrderNum = "";
			result.PharmID = "";
			result.Protocol = protocol;
			result.Provider = "";
			result.Qty = "";
			result.Rem = "";
			result.Sig = "";
			if (site != null)
			{
				result.SiteId = site.Id;
			}
			result.Status = "ERROR";
			
			string datestr = "time interval:";
			if (time != null)
			{
				datestr += time.ToString();
			}
			else
			{
				datestr += "null";
			}
			
			result.Text = datestr;
			return result;
		}
		
		/// <summary>
		/// Builds the key for the parent note in the site-qualified map that toProgressNotes
		/// creates: the report's SiteId, then StringUtils.COLON, then its OriginalReportID. Notes
		/// from different sites that share an id therefore get different keys.
		/// </summary>
		protected static string getOriginalReportId(IReport report)
		{
			return report.SiteId + StringUtils.COLON + report.OriginalReportID;
		}
		
		/// <summary>
		/// Builds the site-qualified key for the report itself in the same SiteId, COLON, Id form.
		/// It is used as the treeMap key and as each element of a tree path.
		/// </summary>
		protected static string getReportId(IReport report)
		{
			return report.SiteId + StringUtils.COLON + report.Id;
		}

		/// <summary>
		/// Returns a one-item list holding the error prescription from getErrorRxop. When an
		/// exception is given, its message is added to the interval text after a newline.
		/// toRxopError does the same.
		/// </summary>
		public static IList getRxopErrorList(Exception ex, ITimeInterval time, string protocol, ISite site)
		{
			IRxop errorRxop = getErrorRxop(time, protocol, site);
			if (ex != null)
			{
				errorRxop.Text = errorRxop.Text + "\n" + ex.Message;
			}
			return CollectionUtils.getListOfOneItem(errorRxop);
		}
		
		/// <summary>
		/// Strips the prefix only when data starts with it; otherwise data is returned unchanged,
		/// including null. For example, 'SPEC-SURGERY' with 'SPEC-' gives 'SURGERY', while
		/// 'SURGERY' stays as it is.
		/// </summary>
		protected static string getStringAfter(string prepand, string data)
		{
			if (data == null)
			{
				return data;
			}
			if (!data.StartsWith(prepand))
			{
				return data;
			}
			return data.Substring(prepand.Length);
		}
		
		protected static IMdoDate getSurgeryDate(string dateString)
		{
			return mdo.dates.MdoDateUtil.DateTimeString2MDOTimestamp(dateString);
		}
		
		/// <summary>
		/// A parent id is usable only when it is non-blank and already a key in the map. A null map
		/// also yields false, so setupTreePaths stops climbing at that point.
		/// </summary>
		protected static bool isValidParentId(string parentId, IDictionary reportIdMap)
		{
			return parentId != null && parentId.Trim().Length > 0 && reportIdMap != null && reportIdMap.Contains(parentId);
		}
		/// <summary>
		/// Looks up the parent by the bare OriginalReportID, so the map must be keyed by plain
		/// report ids, as reportIdMap in toProgressNotes is. For the Hashtable that toProgressNotes
		/// passes, a missing key gives null.
		/// </summary>
		protected static IReport maybeGetParent(IDictionary reportIdMap, IReport report)
		{
			
			//if there is only one item in map then it is not the parent
			if (reportIdMap.Count == 1)
			{
				return null;
			}
			if (report.OriginalReportID == null || report.OriginalReportID.Trim().Length < 1)
			{
				return null;
			}
			return (IReport) reportIdMap[report.OriginalReportID];
		}

	    /// <summary>
		/// converts inappropriate all caps to mixed case
		/// 
		/// For example, all methadone cancel reasons are given in all 
		/// uppercase.  These need to be converted to mixed case.
		/// </summary>
		/// <param name="s">The string to mixed case</param>
		/// <returns>The mixed cased string</returns>
		public static String MixedCaseHelper(String s) {
			// Works on ASCII letters. The first character is left alone; every later A–Z letter is
			// lowered unless the character before it is a space, comma, hyphen, period, slash or
			// caret, and after one of those a lowercase letter is raised. So 'METHADONE-CANCEL, PT
			// REQ' becomes 'Methadone-Cancel, Pt Req'. The Roman numeral pass then restores
			// entries listed in SearchChars: 'TYPE II DIABETES' goes from 'Type Ii Diabetes' to
			// 'Type II Diabetes'. Null and empty strings are returned as given.
			if (s == null || s.Length < 1) {
				return s;
			}

			char[] chars = s.ToCharArray();

			for (int i = 1; i < s.Length; i++) {
				// prev is read from the original string rather than from chars. Only letters
				// change in this pass, so the separator tests give the same answer either way.
				String prev = s.Substring(i - 1, (i) - (i - 1));
				String cur = s.Substring(i, (i + 1) - (i));
				// The separator test is written out twice: negated for lowering and positive for
				// raising. Any other character before a letter, such as a digit or apostrophe,
				// counts as a non-separator, so "O'BRIEN" becomes "O'brien".
				if (!" ".Equals(prev) & !",".Equals(prev) & !"-".Equals(prev) & !".".Equals(prev) & !"/".Equals(prev) & !StringUtils.CARROT.Equals(prev) & (cur.ToCharArray()[0] >= 'A' & cur.ToCharArray()[0] <= 'Z')) {
					cur = cur.ToLower();
					chars[i] = cur.ToCharArray()[0];
				}
				else if ((" ".Equals(prev) || ",".Equals(prev) || "-".Equals(prev) || ".".Equals(prev) || "/".Equals(prev) || StringUtils.CARROT.Equals(prev)) & (cur.ToCharArray()[0] >= 'a' & cur.ToCharArray()[0] <= 'z')) {
					cur = cur.ToUpper();
					chars[i] = cur.ToCharArray()[0];
				}
			}
			s = new String(chars);

			//handle Roman Numerals
			for (int i = 0; i < SearchChars.Length; i++) {
				int searchIndex = 0;
				while (searchIndex < s.Length) {
					int index = s.IndexOf(SearchChars[i], searchIndex);
					if (index > -1) {
						// Each replacement entry is the same length as its search entry, so
						// resuming at index plus the search length lands right after the replaced
						// text.
						s = s.Substring(0, (index) - (0)) + ReplaceChars[i] + s.Substring(index + (SearchChars[i]).Length);
						searchIndex = index + SearchChars[i].Length;
					}
					else {
						searchIndex = s.Length;
					}
				}
			}

			return s;
		}
		
		/// <summary>
		/// Recases each element in place and returns the same array instance, so anyone already
		/// holding the array sees the changes.
		/// </summary>
		public static String[] MixedCaseListHelper(String[] s) {
			for (int i = 0; i < s.Length; i++) {
				s[i] = MixedCaseHelper(s[i]);
			}
			return s;
		}
		
		/// <summary>
		/// Retypes each addendum whose parent, found by bare OriginalReportID in reportIdMap, is an
		/// interdisciplinary note or an ID note parent, giving it ID_NOTE_ADDENDUM_TYPE. Other
		/// notes, and addenda with no such parent, keep their type. Every element must be a Report.
		/// Only notes that already have a ReportType are examined, and toProgressNotes sets one
		/// only for records with more than 13 fields.
		/// </summary>
		protected static void setupIDAddendums(IList notes, IDictionary reportIdMap)
		{
			if (notes != null && notes.Count >= 1)
			{
				for (int i = 0; i < notes.Count; i++)
				{
					Report n = (Report) notes[i];
                    if (n.ReportType != null && n.ReportType.IsAddendum)
					{
						IReport parent = maybeGetParent(reportIdMap, n);
                        if (parent != null )
						{
                            if (parent.ReportType != null && (parent.ReportType.IsInterdisciplinaryNote || parent.ReportType.IsIDNoteParent))
							{
								n.ReportType = Report.ID_NOTE_ADDENDUM_TYPE;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Gives every note a TreePath listing itself and its ancestors, root first, each written
		/// as SLASH plus its site-qualified id. The walk follows OriginalReportID links through the
		/// site-qualified map. It stops at an id that is blank or missing, or at a report already
		/// collected, so a cycle of links ends rather than looping. Example: note 3 pointing to 2
		/// and note 2 pointing to 1 give note 3 the getReportId keys of notes 1, 2 and 3, in that
		/// order.
		/// </summary>
		protected static void setupTreePaths(IList notes, IDictionary reportIdMap)
		{
			if (notes != null && notes.Count >= 1)
			{
				for (int i = 0; i < notes.Count; i++)
				{
					IList parents = new ArrayList();
					Report n = (Report) notes[i];
					IReport x = n;
					while (x != null)
					{
						parents.Add(x);
						if (isValidParentId(getOriginalReportId(x), reportIdMap))
						{
							x = (IReport) reportIdMap[getOriginalReportId(x)];
						}
						else
						{
							x = null;
						}
						if (x != null && parents.Contains(x))
						{
							x = null;
						}
					}
					StringBuilder sb = new StringBuilder();
					// parents was filled child first, so it is read backwards to put the root at
					// the front of the path.
					for (int k = parents.Count - 1; k > - 1; k += - 1)
					{
						sb.Append(StringUtils.SLASH);
						sb.Append(getReportId((IReport) parents[k]));
					}
					n.TreePath = sb.ToString();
				}
			}
		}
		
		/// <summary>
		/// Each non-blank line needs at least the info and patient fields; lines with fewer are
		/// skipped. Location, urgency, timestamp, message and forwarding info come from fields
		/// three to seven only when present, so a three-field line sets location and leaves the
		/// rest unset. Returns null for null input and also when no line qualifies; otherwise
		/// returns an array in input order.
		/// </summary>
		public static Alert[] toAlerts(string s)
		{
			if (s == null)
			{
				return null;
			}
			IList alertList = new ArrayList();
			StringReader sr = new StringReader(s);
			string r = null;
			while ((r = sr.ReadLine()) != null)
			{
				if (r.Trim().Length < 1)
				{
					continue;
				}
				string[] rows = StringUtils.split(r, StringUtils.CARROT);
				if (rows.Length < 2)
				{
					continue;
				}
				Alert alert = new Alert();
				alert.Info = rows[0];
				alert.Patient = rows[1];
				if (rows.Length > 2)
				{
					alert.Location = rows[2];
				}
				if (rows.Length > 3)
				{
					alert.Urgency = rows[3];
				}
				if (rows.Length > 4)
				{
					alert.Timestamp = new mdo.dates.MdoDate(rows[4]);
				}
				if (rows.Length > 5)
				{
					alert.Message = rows[5];
				}
				if (rows.Length > 6)
				{
					alert.ForwardInfo = rows[6];
				}
				alertList.Add(alert);
			}
			if (alertList.Count < 1)
			{
				return null;
			}
			Alert[] returnArray = new Alert[alertList.Count];
			for (int j = 0; j < alertList.Count; j++)
			{
				returnArray[j] = (Alert) alertList[j];
			}
			return returnArray;
		}
		
		/// <summary>
		/// Parses allergy records, splitting each line at the first caret so values may contain
		/// carets. Type 1 starts a report; types 2, 3, 4, 5 and 7 set reactants, type, timestamp,
		/// observation type and id, and other types are ignored. The header value is split into
		/// facility and site id only when it contains a semicolon; otherwise it is all facility.
		/// The first non-blank line must be a header, because the other types write to the current
		/// report. Returns null only for null input.
		/// </summary>
		public static IList toAllergyRpts(string s, string protocol, bool detailAvail)
		{
			if (s == null)
			{
				return null;
			}
			IList data = new ArrayList();
			AllergyRpt observation = null;
			
			StringReader stringReader = new StringReader(s);
			string line = null;
            String[] facilityNames;
			
			while ((line = stringReader.ReadLine()) != null)
			{
				if (!"".Equals(line.Trim()))
				{
					string cell;
					int windowsFile = line.IndexOf(StringUtils.CARROT);
					if (windowsFile >= 0)
					{
						cell = line.Substring(windowsFile + StringUtils.CARROT.Length);
						int type = int.Parse(line.Substring(0, (windowsFile) - (0)));
						switch (type)
						{
							
							case 1: 
								if (observation != null)
								{
									data.Add(observation);
								}
								observation = new AllergyRpt();
								observation.IsDetailAvailable = detailAvail;
								observation.Protocol = protocol;

								// For some reason detail reports ( AllergyReactionReport ) doesn't store facility name in the format {facilityName};{siteId} 
								// as other types of reports (e.g.: Medication ) do.
                                // Fix implemented for SIM-211
							    if ( cell.IndexOf(StringUtils.SEMICOLON) != -1 ) {
                                    facilityNames = StringUtils.split(cell, StringUtils.SEMICOLON);
							        observation.Facility = facilityNames[0];
							        // With a single piece, SiteId stays unset and continue jumps
							        // to the next input line. The report itself was already
							        // created and is still stored later.
							        if ( ( facilityNames.Length <= 1 ) ) continue;
    					            observation.SiteId = facilityNames[1];
							    } 
                                else {
							        observation.Facility = cell;        
							    }
							    					            
								
								break;
							
							case 2: 
								observation.Reactants = cell;
								break;
							
							case 3: 
								observation.Type = cell;
								break;
							
							case 4: 
								observation.Timestamp = MdoDateUtil.DateTimeString2MDOTimestamp(cell);
								break;
							
							case 5: 
								observation.ObservationType = cell;
								break;
							
							case 7: 
								observation.Id = cell;
								break;
						}
					}
				}
			}
			if (observation != null)
			{
				data.Add(observation);
			}

			return data;
		}
		
		/// <summary>
		/// Each entry must hold at least site id, id, date-time and title. Status is optional and
		/// defaults to empty, and Text is always empty. Empty entries and entries starting with a
		/// caret are skipped. Always returns an array, which is empty when nothing qualifies.
		/// </summary>
		public static IAppointment[] toAppointments(string[] sRex, string protocol)
		{
			ArrayList appList = new ArrayList();
			for (int i = 0; i < sRex.Length; i++)
			{
				if (!"".Equals(sRex[i]) && !sRex[i].StartsWith(StringUtils.CARROT))
				{
					Appointment app = new Appointment();
					string[] tempP = StringUtils.split(sRex[i], StringUtils.CARROT);
                    app.SiteId = tempP[0];
					app.Id = tempP[1];
					app.Timestamp = MdoDateUtil.DateTimeString2MDOTimestamp(tempP[2]);
					app.Title = tempP[3];
					app.Status = "";
					if (tempP.Length > 4)
					{
						app.Status = tempP[4];
					}
					app.Text = "";
					app.Protocol = protocol;
					appList.Add((IAppointment) app);
				}
			}
			IAppointment[] labs = new IAppointment[appList.Count];
			for (int i = 0; i < appList.Count; i++)
			{
				labs[i] = (IAppointment) appList[i];
			}
			return labs;
		}

		/// <summary>
		/// Parses chemistry and hematology records. Most types use a line only when it splits into
		/// exactly two caret fields, so a value containing a caret is dropped. Types 2 to 7 set
		/// timestamp, name, specimen, result, flag and units; types 8 and 9 build the reference
		/// range; type 10 appends a comment line with a trailing newline. Returns an empty list
		/// when no header is seen.
		/// </summary>
		public static IList toChemHem(string s, string protocol, bool detailAvailable)
		{
			if (s == null)
			{
				return null;
			}
			ArrayList data = new ArrayList();
			ChemHem observation = null;
			string refRange = "";
			
			StringReader stringReader = new StringReader(s);
			string line = null;
			while ((line = stringReader.ReadLine()) != null)
			{
                
				if (!"".Equals(line.Trim()))
				{
                    
					string[] cells = StringUtils.split(line, StringUtils.CARROT);
					int type = int.Parse(cells[0]);
					String[] facilityNames;
					switch (type)
					{
						
						case 1: 
							if (observation != null)
							{
								data.Add(observation);
							}
							observation = new ChemHem();
							// refRange is reset with each header, so one result's range never
							// carries into the next.
							refRange = "";
							observation.IsDetailAvailable = detailAvailable;
							observation.Protocol = protocol;
							if (cells.Length != 2)
							{
								continue;
							}
							if (cells[1].IndexOf(StringUtils.SEMICOLON) != -1) {
							    facilityNames = StringUtils.split(cells[1], StringUtils.SEMICOLON);
							    observation.Facility = facilityNames[0];
							    if ( ( facilityNames.Length <= 1 ) ) continue;
							    observation.SiteId = facilityNames[1];
							}
							else {
							    observation.Facility = cells[1];
							}
							
							break;
						
						case 2: 
							if (cells.Length != 2)
							{
								continue;
							}
							observation.Timestamp = MdoDateUtil.DateTimeString2MDOTimestamp(cells[1]);
							break;
						
						case 3: 
							if (cells.Length != 2)
							{
								continue;
							}
							observation.Name = cells[1];
							break;
						
						case 4: 
							if (cells.Length != 2)
							{
								continue;
							}
							observation.Specimen = cells[1];
							break;
						
						case 5: 
							if (cells.Length != 2)
							{
								continue;
							}
							observation.Result = cells[1];
							break;
						
						case 6: 
							if (cells.Length != 2)
							{
								continue;
							}
							observation.Flag = cells[1];
							break;
						
						case 7: 
							if (cells.Length != 2)
							{
								continue;
							}
							observation.Units = cells[1];
							break;
						
						case 8: 
							if (cells.Length == 2)
							{
								refRange = cells[1];
							}
							// RefRange is reassigned from the running refRange text on every type
							// 8 and type 9 line. A line with the wrong field count therefore still
							// reapplies the value built so far.
							observation.RefRange = refRange;
							break;
						
						case 9: 
							if (cells.Length == 2)
							{
                                // The dash is added only when both a low and a high part exist.
                                // '8^3.5' then '9^5.0' give '3.5-5.0', while a lone '9^5.0' gives
                                // '5.0'.
                                if (refRange != "" && cells[1] != "")
								{
									refRange += "-";
								}
								refRange += cells[1];
							}
							observation.RefRange = refRange;
							break;
						
						case 10: 
							if (cells.Length == 2)
							{
								// If Comment starts null, C# concatenation treats it as empty. The
								// first line then gives 'text\n', and each later line adds
								// another.
								observation.Comment = observation.Comment + cells[1] + '\n';
							}
							break;
					}
				}
			}
			if (observation != null)
			{
				data.Add(observation);
			}

			return data;
		}

		/// <summary>
		/// Parses current orders. Type 1 starts an order; type 2 lines build Item one line at a
		/// time with trailing newlines; types 3 to 5 set status and start and stop dates; type 7
		/// sets the id. Type 6 and any other type are ignored, and lines must split into exactly
		/// two caret fields to be used.
		/// </summary>
		public static IList toCurrentOrders(string s, string protocol, bool detailAvail)
		{
			if (s == null)
			{
				return null;
			}
			ArrayList data = new ArrayList();
			CurrentOrder observation = null;
			
			StringReader stringReader = new StringReader(s);
			string line = null;
            String[] v;
			while ((line = stringReader.ReadLine()) != null)
			{
				if (line.Trim().Length >= 1)
				{
					String[] cells = StringUtils.split(line, StringUtils.CARROT);
					int type = int.Parse(cells[0]);
					switch (type)
					{
						
						case 1: 
							if (observation != null)
							{
								data.Add(observation);
							}
							observation = new CurrentOrder();
							observation.IsDetailAvailable = detailAvail;
							observation.Protocol = protocol;

                            // SiteId Fix implemented for SIM-138
							if ( cells.Length!=2 ) continue;
							if (cells[1].IndexOf(StringUtils.SEMICOLON) != -1) {
							    v = StringUtils.split(cells[1], StringUtils.SEMICOLON);
							    observation.Facility = v[0];
							    if ( v.Length<=1 ) continue;
							    observation.SiteId = v[1];
							}
							else {
							    observation.Facility = cells[1];
							}
							
							break;
						
						case 2: 
							if (cells.Length != 2)
							{
								continue;
							}
							observation.Item = observation.Item + cells[1] + '\n';
							break;
						
						case 3: 
							if (cells.Length != 2)
							{
								continue;
							}
							observation.Status = cells[1];
							break;
						
						case 4: 
							if (cells.Length != 2)
							{
								continue;
							}
							observation.StartDate = MdoDateUtil.DateTimeString2MDOTimestamp(cells[1]);
							break;
						
						case 5: 
							if (cells.Length != 2)
							{
								continue;
							}
							observation.StopDate = MdoDateUtil.DateTimeString2MDOTimestamp(cells[1]);
							break;
						
						case 7: 
							if (cells.Length == 2)
							{
								observation.Id = cells[1];
							}
							break;
					}
				}
			}
			if (observation != null)
			{
				data.Add(observation);
			}

			return data;
		}

		/// <summary>
		/// Parses cytology records. Types 6 to 10 each append a line with a trailing newline to
		/// clinical history, description, exam, diagnosis and supplemental report. Any type without
		/// its own case, such as 0 or 11, goes to Miscellaneous. Lines that do not split into
		/// exactly two caret fields are skipped.
		/// </summary>
		public static IList toCytology(string s, String protocol, bool detailAvail)
		{
			if (s == null)
			{
				return null;
			}
			IList data = new ArrayList();
			Cytology obs = null;
			
			StringReader stringReader = new StringReader(s);
			string line = null;
			while ((line = stringReader.ReadLine()) != null)
			{
				if (!"".Equals(line.Trim()))
				{
					String[] cells = StringUtils.split(line, StringUtils.CARROT);
                    String[] facilityNames;
					int type = int.Parse(cells[0]);
					switch (type)
					{
						
						case 1: 
							if (obs != null)
							{
								data.Add(obs);
							}
							obs = new Cytology();
							obs.IsDetailAvailable = detailAvail;
							obs.Protocol = protocol;
							if (cells.Length != 2)
							{
								continue;
							}
							if (cells[1].IndexOf(StringUtils.SEMICOLON) != -1) {
							    facilityNames = StringUtils.split(cells[1], StringUtils.SEMICOLON);
							    obs.Facility = facilityNames[0];
							    if ( ( facilityNames.Length <= 1 ) ) continue;
							    obs.SiteId = facilityNames[1];
							}
							else {
							    obs.Facility = cells[1];
							}							
							
							break;
						
						case 2: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.CollectionDate = MdoDateUtil.DateTimeString2MDOTimestamp(cells[1]);
							break;
						
						case 3: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.Specimen = cells[1];
							break;
						
						case 4: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.ReportDate = MdoDateUtil.DateTimeString2MDOTimestamp(cells[1]);
							break;
						
						case 5: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.AccessionNumber = cells[1];
							break;
						
						case 6: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.ClinicalHx = obs.ClinicalHx + cells[1] + '\n';
							break;
						
						case 7: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.Description = obs.Description + cells[1] + '\n';
							break;

						case 8: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.Exam = obs.Exam + cells[1] + '\n';
							break;
						
						case 9: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.Diagnosis = obs.Diagnosis + cells[1] + '\n';
							break;
						
						case 10: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.SupplementalRpt = obs.SupplementalRpt + cells[1] + '\n';
							break;
                        
						default: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.Miscellaneous = obs.Miscellaneous + cells[1] + '\n';
							break;
					}
				}
			}
			if (obs != null)
			{
				data.Add(obs);
			}
			return data;
		}

		/// <summary>
		/// Parses cytology in the type-prefixed layout handled by fillLabs, which creates Cytology
		/// objects through reflection. Null input returns null before fillLabs is reached.
		/// </summary>
		public static IList toCytology27(string data, string protocol, bool detailAvailable)
		{
			if (data == null)
			{
				return null;
			}
			return ParseHelper.fillLabs(data, protocol, typeof(Cytology), detailAvailable);
		}

		/// <summary>
		/// Splits the whole input on CR LF rather than reading it line by line, so every row,
		/// including any blank row, must start with an integer. Type 1 starts a report; types 2 to
		/// 15 set demographic fields. A header without a semicolon is all facility, and a site id
		/// is set only when the header has a second piece. Non-header rows need exactly two fields;
		/// otherwise the report is left unchanged.
		/// </summary>
		public static DemographicsRpt[] toDemographicsRpts(string s)
		{
			string[] stringRows = StringUtils.split(s, "\r\n");
			ArrayList observation_reports = new ArrayList();
			DemographicsRpt observation_report = null;
			for (int i = 0; i < stringRows.Length; i++)
			{
				string[] cells = StringUtils.split(stringRows[i], StringUtils.CARROT);
				int type = int.Parse(cells[0]);
                if (type == 1) {
                    //a header row starts a new report
                    //check if current one exists
                    if ((observation_report != null)) {
                        observation_reports.Add(observation_report);
                    }
                    observation_report = new DemographicsRpt();
                    if ( (cells.Length == 2) ) {
                        //name is header row
                        if ( (cells[1].IndexOf(StringUtils.SEMICOLON) != -1) ) {
                            string[] header_items = StringUtils.split(cells[1], StringUtils.SEMICOLON);
                            observation_report.Facility = header_items[0];
                            if ( header_items.Length>1 ) {
                                observation_report.SiteId = header_items[1];
                            }
                        }
						else {
							observation_report.Facility = cells[1];
						}
					}
                }
                else if (type == 2) {
                    if ( (cells.Length == 2) ) {
                        observation_report.Name = cells[1];
                    }
                }
                else if (type == 3) {
                    if ( (cells.Length == 2) ) {
                        observation_report.SSN = cells[1];
                    }
                }
                else if (type == 4) {
                    if ( (cells.Length == 2) ) {
                        observation_report.Gender = cells[1];
                    }
                }
                else if (type == 5) {
                    if ( (cells.Length == 2) ) {
                        observation_report.DOB = MdoDateUtil.DateTimeString2MDOTimestamp(cells[1]);
                    }
                }
                else if (type == 6) {
                    if ( (cells.Length == 2) ) {
                        observation_report.Religion = cells[1];
                    }
                }
                else if (type == 7) {
                    if ( (cells.Length == 2) ) {
                        observation_report.MaritalStatus = cells[1];
                    }
                }
                else if (type == 8) {
                    if ( (cells.Length == 2) ) {
						observation_report.HomePhone = cells[1];
					}
				}
                else if (type == 9) {
                    if ( (cells.Length == 2) ) {
                        // Home address lines accumulate with trailing newlines; type 14 does the
                        // same for the next-of-kin address.
                        observation_report.HomeAddress = observation_report.HomeAddress + cells[1] + '\n';
                    }
                }
                else if (type == 10) {
                    if ( (cells.Length == 2) ) {
                        observation_report.Race = cells[1];
                    }
                }
                else if (type == 11) {
                    if ( (cells.Length == 2) ) {
                        observation_report.Ethnicity = cells[1];
                    }
                }
                else if (type == 12) {
                    if ( (cells.Length == 2) ) {
                        observation_report.NokName = cells[1];
                    }
                }
                else if (type == 13) {
                    if ( (cells.Length == 2) ) {
                        observation_report.NokRelationship = cells[1];
                    }
                }
                else if (type == 14) {
                    if ( (cells.Length == 2) ) {
                        observation_report.NokAddress = observation_report.NokAddress + cells[1] + '\n';
                    }
                }
                else if (type == 15) {
                    if ( (cells.Length == 2) ) {
                        observation_report.Sensitivity = cells[1];
                    }
                }
            }
			if ((observation_report != null)) {
				observation_reports.Add(observation_report);
			}
			
			DemographicsRpt[] returnArray = new DemographicsRpt[observation_reports.Count];
			for (int i = 0; i < observation_reports.Count; i++)
			{
				returnArray[i] = (DemographicsRpt) observation_reports[i];
			}
			return returnArray;
		}

		/// <summary>
		/// Parses dietetic reports into an array. Types 2 and 3 set start and stop dates, 4 the
		/// diet, 5 appends a comment line with a trailing newline, and 6 sets the tray. Returns
		/// null for null input and an empty array when no header is seen.
		/// </summary>
		public static DieteticReport[] toDieteticReport(string s, string protocol, bool detailAvail)
		{
			if (s == null)
			{
				return null;
			}
			ArrayList data = new ArrayList();
			DieteticReport obs = null;
			
			StringReader stringReader = new StringReader(s);
			string line = null;
			while ((line = stringReader.ReadLine()) != null)
			{
				if (line.Trim().Length >= 1)
				{
					string[] cells = StringUtils.split(line, StringUtils.CARROT);
					int type = int.Parse(cells[0]);
                    String[] facilityNames;
					switch (type)
					{
						
						case 1: 
							if (obs != null)
							{
								data.Add(obs);
							}
							obs = new DieteticReport();
							obs.IsDetailAvailable = detailAvail;
							obs.Protocol = protocol;
							if (cells.Length != 2)
							{
								continue;
							}
							if (cells[1].IndexOf(StringUtils.SEMICOLON) != -1) {
							    facilityNames = StringUtils.split(cells[1], StringUtils.SEMICOLON);
							    obs.Facility = facilityNames[0];
							    if ( ( facilityNames.Length <= 1 ) ) continue;
							    obs.SiteId = facilityNames[1];
							}
							else {
							    obs.Facility = cells[1];
							}
							
							break;
						
						case 2: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.StartDate = MdoDateUtil.DateTimeString2MDOTimestamp(cells[1]);
							break;
						
						case 3: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.StopDate = MdoDateUtil.DateTimeString2MDOTimestamp(cells[1]);
							break;
						
						case 4: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.Diet = cells[1];
							break;
						
						case 5: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.Comment = obs.Comment + cells[1] + '\n';
							break;
						
						case 6: 
							if (cells.Length == 2)
							{
								obs.Tray = cells[1];
							}
							break;
					}
				}
			}
			if (obs != null)
			{
				data.Add(obs);
			}
			
			DieteticReport[] returnArray = new DieteticReport[data.Count];
			for (int i = 0; i < data.Count; i++)
			{
				returnArray[i] = (DieteticReport) data[i];
			}
			return returnArray;
		}
		
		/// <summary>
		/// Parses discharge summaries. Types 7 and 9 both append lines to Text, so the summary body
		/// holds their lines interleaved in input order. Type 8 lines are ignored.
		/// </summary>
		public static DischSum[] toDischSum(string s, string protocol, bool detailAvail)
		{
			if (s == null)
			{
				return null;
			}
			IList data = new ArrayList();
			DischSum obs = null;
			
			StringReader stringReader = new StringReader(s);
			string line = null;
			while ((line = stringReader.ReadLine()) != null)
			{
				if (line.Trim().Length >= 1)
				{
					string[] cells = StringUtils.split(line, StringUtils.CARROT);
					int type = int.Parse(cells[0]);
                    String[] facilityNames;
					switch (type)
					{
						
						case 1: 
							if (obs != null)
							{
								data.Add(obs);
							}
							obs = new DischSum();
							obs.IsDetailAvailable = detailAvail;
							obs.Protocol = protocol;

                            // SiteId Fix implemented for SIM-138
							if (cells.Length != 2)
							{
								continue;
							}
							if (cells[1].IndexOf(StringUtils.SEMICOLON) != -1) {
							    facilityNames = StringUtils.split(cells[1], StringUtils.SEMICOLON);
							    obs.Facility = facilityNames[0];
							    if ( ( facilityNames.Length <= 1 ) ) continue;
							    obs.SiteId = facilityNames[1];
							}
							else {
							    obs.Facility = cells[1];
							}							
							
							break;
						
						case 2: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.AdmitTimestamp = MdoDateUtil.DateTimeString2MDOTimestamp(cells[1]);
							break;
						
						case 3: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.DischargeTimestamp = MdoDateUtil.DateTimeString2MDOTimestamp(cells[1]);
							break;
						
						case 4: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.Author = cells[1];
							break;
						
						case 5: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.ApprovedBy = cells[1];
							break;
						
						case 6: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.Status = cells[1];
							break;
						
						case 7: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.Text = obs.Text + cells[1] + '\n';
							break;
						
						case 9: 
							if (cells.Length == 2)
							{
								obs.Text = obs.Text + cells[1] + '\n';
							}
							break;
					}
				}
			}
			if (obs != null)
			{
				data.Add(obs);
			}
			
			DischSum[] returnArray = new DischSum[data.Count];
			for (int i = 0; i < data.Count; i++)
			{
				returnArray[i] = (DischSum) data[i];
			}
			return returnArray;
		}
		
		/// <summary>
		/// Parses ICD reports: after the header, types 2, 3 and 4 set timestamp, name and code.
		/// Returns an array that is empty when no header is seen.
		/// </summary>
		public static IcdRpt[] toIcdRpt(string s, string protocol, bool detailAvail)
		{
			if (s == null)
			{
				return null;
			}
			IList data = new ArrayList();
			IcdRpt obs = null;
			
			StringReader stringReader = new StringReader(s);
			string line = null;
			while ((line = stringReader.ReadLine()) != null)
			{
				if (line.Trim().Length >= 1)
				{
					string[] cells = StringUtils.split(line, StringUtils.CARROT);
					int type = int.Parse(cells[0]);
					String[] facilityNames;
					switch (type)
					{
						
						case 1: 
							if (obs != null)
							{
								data.Add(obs);
							}
							obs = new IcdRpt();
							obs.IsDetailAvailable = detailAvail;
							obs.Protocol = protocol;
							if (cells.Length != 2)
							{
								continue;
							}
							if (cells[1].IndexOf(StringUtils.SEMICOLON) != -1) {
							    facilityNames = StringUtils.split(cells[1], StringUtils.SEMICOLON);
							    obs.Facility = facilityNames[0];
							    if ( ( facilityNames.Length <= 1 ) ) continue;
							    obs.SiteId = facilityNames[1];
							}
							else {
							    obs.Facility = cells[1];
							}							
							
							break;
						
						case 2: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.Timestamp = MdoDateUtil.DateTimeString2MDOTimestamp(cells[1]);
							break;
						
						case 3: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.Name = cells[1];
							break;
						
						case 4: 
							if (cells.Length == 2)
							{
								obs.IcdCode = cells[1];
							}
							break;
					}
				}
			}
			if (obs != null)
			{
				data.Add(obs);
			}
			
			IcdRpt[] returnArray = new IcdRpt[data.Count];
			for (int i = 0; i < data.Count; i++)
			{
				returnArray[i] = (IcdRpt) data[i];
			}
			return returnArray;
		}

		/// <summary>
		/// Reads each entry as one caret record by position: 0 site id, 2 id, 3 date-time, 4 title,
		/// 5 integer case number, 6 status, 11 location. At least twelve fields are needed, and
		/// int.Parse throws on a non-numeric case number. Fields 1, 7 to 10 and 12 to 14 are not
		/// read. Empty entries and entries starting with a caret are skipped.
		/// </summary>
		public static ImagingReport[] toImagingReports(String[] sRex, String protocol)
		{
            IList ipList = new ArrayList();
			for (int i = 0; i < sRex.Length; i++)
			{
				if (!"".Equals(sRex[i]) && !sRex[i].StartsWith(StringUtils.CARROT))
				{
					// New instance                    
					ImagingReport ip = new ImagingReport();                    
					ip.Protocol = protocol;
					string[] piece = StringUtils.split(sRex[i], StringUtils.CARROT);
					ip.SiteId = piece[0];
					ip.Id = piece[2];
					ip.Title = piece[4];
					ip.Timestamp = MdoDateUtil.DateTimeString2MDOTimestamp(piece[3]);
					ip.CaseNum = int.Parse(piece[5]);
					ip.Status = piece[6];
					ip.Location = piece[11];
					if (piece.Length > 15)
					{
						// A sixteenth field of 'y' or 't', in either case, sets ImageCount to 1;
						// any other value leaves it at its default. The count therefore only
						// records whether images exist.
						if (StringUtils.equalsNullSafeIgnoreCase("y", piece[15])
                            || StringUtils.equalsNullSafeIgnoreCase("t", piece[15]))
						{
							ip.ImageCount = 1;
						}
					}
					ipList.Add(ip);
				}
			}
			ImagingReport[] ips = new ImagingReport[ipList.Count];
			for (int i = 0; i < ipList.Count; i++)
			{
				ips[i] = (ImagingReport) ipList[i];
			}
			return ips;
		}
		
		/// <summary>
		/// Parses insurance records: types 2 to 7 set company, policy, group number, holder, and
		/// the effective and expiration dates.
		/// </summary>
		public static InsuranceRpt[] toInsuranceRpts(string s, string protocol, bool detailAvail)
		{
			if (s == null)
			{
				return null;
			}
			IList data = new ArrayList();
			InsuranceRpt obs = null;
			
			StringReader stringReader = new StringReader(s);
			string line = null;
			while ((line = stringReader.ReadLine()) != null)
			{
				if (line.Trim().Length >= 1)
				{
					string[] cells = StringUtils.split(line, StringUtils.CARROT);
					int type = int.Parse(cells[0]);
					String[] facilityNames;
					switch (type)
					{
						
						case 1: 
							if (obs != null)
							{
								data.Add(obs);
							}
							obs = new InsuranceRpt();
							obs.Protocol = protocol;
							obs.IsDetailAvailable = detailAvail;
							if (cells.Length != 2)
							{
								continue;
							}
							if (cells[1].IndexOf(StringUtils.SEMICOLON) != -1) {
							    facilityNames = StringUtils.split(cells[1], StringUtils.SEMICOLON);
							    obs.Facility = facilityNames[0];
							    if ( ( facilityNames.Length <= 1 ) ) continue;
							    obs.SiteId = facilityNames[1];
							}
							else {
							    obs.Facility = cells[1];
							}							
							
							break;
						
						case 2: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.Company = cells[1];
							break;
						
						case 3: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.Policy = cells[1];
							break;
						
						case 4: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.GroupNum = cells[1];
							break;
						
						case 5: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.Holder = cells[1];
							break;
						
						case 6: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.EffectiveDate = MdoDateUtil.DateTimeString2MDOTimestamp(cells[1]);
							break;
						
						case 7: 
							if (cells.Length == 2)
							{
								obs.ExpirationDate = MdoDateUtil.DateTimeString2MDOTimestamp(cells[1]);
							}
							break;
					}
				}
			}
			if (obs != null)
			{
				data.Add(obs);
			}
			
			InsuranceRpt[] returnArray = new InsuranceRpt[data.Count];
			for (int i = 0; i < data.Count; i++)
			{
				returnArray[i] = (InsuranceRpt) data[i];
			}
			return returnArray;
		}

		/// <summary>
		/// Parses lab orders. Types 4, 6 and 9 have no case and are ignored, and type 5 specimen
		/// lines accumulate with trailing newlines. The remaining types set single fields, with
		/// dates converted by DateTimeString2MDOTimestamp.
		/// </summary>
		public static LabOrder[] toLabOrder(string s, string protocol, bool detailAvail)
		{
			if (s == null)
			{
				return null;
			}
			IList data = new ArrayList();
			LabOrder obs = null;
			
			StringReader stringReader = new StringReader(s);
			string line = null;
			while ((line = stringReader.ReadLine()) != null)
			{
				if (!"".Equals(line.Trim()))
				{
					string[] cells = StringUtils.split(line, StringUtils.CARROT);
					int type = int.Parse(cells[0]);
					String[] facilityNames;
					switch (type)
					{
						
						case 1: 
							if (obs != null)
							{
								data.Add(obs);
							}
							obs = new LabOrder();
							obs.IsDetailAvailable = detailAvail;
							obs.Protocol = protocol;
							if (cells.Length != 2)
							{
								continue;
							}
							if (cells[1].IndexOf(StringUtils.SEMICOLON) != -1) {
							    facilityNames = StringUtils.split(cells[1], StringUtils.SEMICOLON);
							    obs.Facility = facilityNames[0];
							    if ( ( facilityNames.Length <= 1 ) ) continue;
							    obs.SiteId = facilityNames[1];
							}
							else {
							    obs.Facility = cells[1];
							}							
							
							break;
						
						case 2: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.CollectionDate = MdoDateUtil.DateTimeString2MDOTimestamp(cells[1]);
							break;
						
						case 3: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.TestName = cells[1];
							break;
						
						case 5: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.Specimen = obs.Specimen + cells[1] + '\n';
							break;
						
						case 7: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.Urgency = cells[1];
							break;
						
						case 8: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.Provider = cells[1];
							break;
						
						case 10: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.OrderedDate = MdoDateUtil.DateTimeString2MDOTimestamp(cells[1]);
							break;
						
						case 11: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.AccessionNumber = cells[1];
							break;
						
						case 12: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.AvailableDate = MdoDateUtil.DateTimeString2MDOTimestamp(cells[1]);
							break;
						
						case 13: 
							if (cells.Length == 2)
							{
								obs.Status = cells[1];
							}
							break;
					}
				}
			}
			if (obs != null)
			{
				data.Add(obs);
			}
			
			LabOrder[] returnArray = new LabOrder[data.Count];
			for (int i = 0; i < data.Count; i++)
			{
				returnArray[i] = (LabOrder) data[i];
			}
			return returnArray;
		}
		
		/// <summary>
		/// Flattens each typed-line record into one caret-delimited string for toLabReports. A type
		/// 1 line closes the current string and starts a new one with siteId, discarding the
		/// header's own value. A type 2 value is converted with vistaDate2MDOString, and any other
		/// two-field line adds its value. Every line appends a caret, so a line with another field
		/// count leaves an empty position. With one line per type in order, a type k value lands at
		/// position k minus 1.
		/// </summary>
		public static string[] toLabReportRex(string s, string siteId)
		{
			if (s == null)
			{
				return null;
			}
			IList cells = new ArrayList();
			string sTemp = "";
			StringReader stringReader = new StringReader(s);
			string line = null;
			while ((line = stringReader.ReadLine()) != null)
			{
				if (line.Trim().Length >= 1)
				{
					string [] cells2 = StringUtils.split(line, StringUtils.CARROT);
					int type = int.Parse(cells2[0]);
					if (type == 1)
					{
						if (!sTemp.Equals(""))
						{
							// Drops the caret appended after the record's last line, so the string
							// has no empty trailing field.
							sTemp = sTemp.Substring(0, (sTemp.Length - 1) - (0));
							cells.Add(sTemp);
						}
                        sTemp = siteId;
					}
					else if (type == 2)
					{
						sTemp = sTemp + MdoDateUtil.vistaDate2MDOString(cells2[1]);
					}
					else if (cells2.Length == 2)
					{
						sTemp = sTemp + cells2[1];
					}
					sTemp = sTemp + StringUtils.CARROT;
				}
			}
			if (!sTemp.Equals(""))
			{
				sTemp = sTemp.Substring(0, (sTemp.Length - 1) - (0));
				cells.Add(sTemp);
			}
			
			string[] returnArray = new string[cells.Count];
			for (int i = 0; i < cells.Count; i++)
			{
				returnArray[i] = (string) cells[i];
			}
			return returnArray;
		}

		/// <summary>
		/// Groups consecutive rows into one LabReport while their date field, position 1, stays the
		/// same. A change of date closes the report and turns its collected results into an array.
		/// Equal dates that are not adjacent give separate reports, so dates A, A, B, A give three
		/// reports with two, one and one results. Each row needs at least seven fields. The first
		/// row must have a non-empty date, because sDt starts empty and the report and result list
		/// are created only when the date differs.
		/// </summary>
		public static LabReport[] toLabReports(string[] rex)
		{
			IList list = new ArrayList();
			IList chList = null;
			string sDt = "";
			LabReport observation = null;
			for (int i = 0; i < rex.Length; i++)
			{
				string[] col = StringUtils.split(rex[i], StringUtils.CARROT);
				
				if (!sDt.Equals(col[1]))
				{
					if (observation != null)
					{
						LabResult[] returnArray = new LabResult[chList.Count];
						for (int j = 0; j < chList.Count; j++)
						{
							returnArray[j] = (LabResult) chList[j];
						}
						observation.Results = returnArray;
						list.Add(observation);
					}
					observation = new LabReport();
					
					observation.SiteId = col[0];
					observation.Timestamp = MdoDateUtil.DateTimeString2MDOTimestamp(col[1]);
					sDt = col[1];
					MutableNamedIdentifiable nmdSpecimin = new MutableNamedIdentifiable();
					nmdSpecimin.Name = col[3];
					observation.Specimen = nmdSpecimin;
					// Report text comes from position 9 of the row that opened the report; later
					// rows in the same group do not change it.
					if (col.Length > 9)
					{
						if (col[9] != null)
						{
							observation.Text = col[9];
						}
					}
					chList = new ArrayList();
				}
				
				LabTest lt = new LabTest();
				lt.Name = col[2];
				lt.Units = col[6];
				// Positions 7 and 8 form the range as 'low - high' only when the row has more than
				// eight fields. The flag is the first character of position 5, when that field is
				// non-empty.
				if (col.Length > 8)
				{
					lt.RefRange = col[7] + " - " + col[8];
				}
				LabResult check = new LabResult();
				check.Test = lt;
				check.Value = col[4];
				if (!col[5].Equals(""))
				{
					check.Flag = col[5].ToCharArray()[0];
				}
				chList.Add(check);
			}
			if (observation != null)
			{
				LabResult[] returnArray = new LabResult[chList.Count];
				for (int j = 0; j < chList.Count; j++)
				{
					returnArray[j] = (LabResult) chList[j];
				}
				observation.Results = returnArray;
				list.Add(observation);
			}
			
			LabReport[] returnArray2 = new LabReport[list.Count];
			for (int j = 0; j < list.Count; j++)
			{
				returnArray2[j] = (LabReport) list[j];
			}
			
			return returnArray2;
		}
		
		/// <summary>
		/// Reads each entry as site id, pharmacy id, name, order id and status. Entries that are
		/// empty, start with a caret, or contain '^??^' are skipped. The pharmacy id must have two
		/// semicolon pieces: a second piece of 'I' gives an 'In' visit type and anything else gives
		/// 'Out'. The last character of the first piece picks the medication type. Null input
		/// returns null; otherwise an array in input order is returned.
		/// </summary>
		public static Medication[] toMedications(String[] sRex, bool detailAvail)
		{
			ArrayList al = new ArrayList();
			if (sRex != null)
			{
				for (int i = 0; i < sRex.Length; i++)
				{
                    // IndexOf <= 0 keeps entries where '^??^' is absent (-1). Position 0 cannot
                    // occur here, because entries starting with a caret are already excluded.
                    if ( !"".Equals(sRex[i]) && !sRex[i].StartsWith(StringUtils.CARROT) && sRex[i].IndexOf("^??^") <= 0 )
					{
						Medication am = new Medication();
						am.IsDetailAvailable = detailAvail;
						String[] tempP = StringUtils.split(sRex[i], StringUtils.CARROT);
						am.SiteId = tempP[0];
						am.PharmacyId = tempP[1];
						String[] tempPharmIen = StringUtils.split(tempP[1], StringUtils.SEMICOLON);
                        if ( tempPharmIen[1].Equals("I") ) {
							am.VisitType = new VisitType("In");
						}
						else {
							am.VisitType = new VisitType("Out");
						}
                        char last = tempPharmIen[0].ToCharArray()[tempPharmIen[0].Length - 1];
						String meditypename = "Rx";
                        // Example: pharmacy id '45U;I' gives visit type In and medication type
                        // Unit Dose. A last character other than V, U or N leaves 'Rx'.
                        switch (last) {
							case 'V': 
								meditypename = "IV";
								break;

                            case 'U': 
								meditypename = "Unit Dose";
								break;
							

                            case 'N': 
								meditypename = "Non-VA";
								break;
							
						}
                        am.MedicationType = new MedicationType(meditypename);
                        am.Name = tempP[2];
						Order med = new Order();
                        med.Id = tempP[3];
                        am.Order = med;
                        am.Status = tempP[4];
                        al.Add(am);
					}
				}
                Medication[] temp = new Medication[al.Count];
                for (int j = 0; j < al.Count; j++)
				{
					temp[j] = (Medication) al[j];
				}
				return temp;
			}
			return null;
		}
	
		/// <summary>
		/// Parses medical procedure reports. Types 2 and 3 set timestamp and name, type 4 builds
		/// Summary, and type 5 builds Text, one line at a time with trailing newlines.
		/// </summary>
		public static MedProcReport[] toMedProcReport(string s, string protocol, bool detailAvail)
		{
			if (s == null)
			{
				return null;
			}
			IList data = new ArrayList();
			MedProcReport obs = null;
			
			StringReader stringReader = new StringReader(s);
			string line = null;
			while ((line = stringReader.ReadLine()) != null)
			{
				if (line.Trim().Length >= 1)
				{
					string[] cells = StringUtils.split(line, StringUtils.CARROT);
                    int type = - 1;
					try
					{
						type = int.Parse(cells[0]);
					}
					catch {
						// A line whose first field is not an integer is treated as continuation
						// text: it is prefixed with type 5 and re-split, so 'NORMAL STUDY' becomes
						// '5^NORMAL STUDY' and is appended to Text. A line that already contains a
						// caret then splits into more than two fields and is dropped by case 5.
						line = "5" + StringUtils.CARROT + line;
						cells = StringUtils.split(line, StringUtils.CARROT);
						type = 5;
					}
					switch (type)
					{
						
						case 1: 
							if (obs != null)
							{
								data.Add(obs);
							}
							obs = new MedProcReport();
							obs.Protocol = protocol;
							obs.IsDetailAvailable = detailAvail;
							if (cells.Length != 2)
							{
								continue;
							}
							if (cells[1].IndexOf(StringUtils.SEMICOLON) != -1) {
							    String[] facilityNames = StringUtils.split(cells[1], StringUtils.SEMICOLON);
							    obs.Facility = facilityNames[0];
							    if ( ( facilityNames.Length <= 1 ) ) continue;
							    obs.SiteId = facilityNames[1];
							}
							else {
							    obs.Facility = cells[1];
							}							
							break;
						
						case 2: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.Timestamp = MdoDateUtil.DateTimeString2MDOTimestamp(cells[1]);
							break;
						
						case 3: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.Name = cells[1];
							break;
						
						case 4: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.Summary = obs.Summary + cells[1] + '\n';
							break;
						
						case 5: 
							if (cells.Length == 2)
							{
								obs.Text = obs.Text + cells[1] + '\n';
							}
							break;
					}
				}
			}
			if (obs != null)
			{
				data.Add(obs);
			}
			
			MedProcReport[] returnArray = new MedProcReport[data.Count];
			for (int i = 0; i < data.Count; i++)
			{
				returnArray[i] = (MedProcReport) data[i];
			}
			return returnArray;
		}

		/// <summary>
		/// Parses microbiology reports. Sample, specimen and text gather lines with trailing
		/// newlines, while timestamp, name and accession number take single values.
		/// </summary>
		public static Microbiology[] toMicrobiology(string s, String protocol, bool detailAvailable)
		{
			if (s == null)
			{
				return null;
			}
			IList data = new ArrayList();
			Microbiology obs = null;
			
			StringReader stringReader = new StringReader(s);
			string line = null;
			while ((line = stringReader.ReadLine()) != null)
			{
				if (!"".Equals(line.Trim()))
				{
					string[] cells = StringUtils.split(line, StringUtils.CARROT);
					int type = int.Parse(cells[0]);
					String[] facilityNames;
					switch (type)
					{
						
						case 1: 
							if (obs != null)
							{
								data.Add(obs);
							}
							obs = new Microbiology();
							obs.IsDetailAvailable = detailAvailable;
							obs.Protocol = protocol;
							if (cells.Length != 2)
							{
								continue;
							}
							if (cells[1].IndexOf(StringUtils.SEMICOLON) != -1) {
							    facilityNames = StringUtils.split(cells[1], StringUtils.SEMICOLON);
							    obs.Facility = facilityNames[0];
							    if ( ( facilityNames.Length <= 1 ) ) continue;
							    obs.SiteId = facilityNames[1];
							}
							else {
							    obs.Facility = cells[1];
							}							
							
							break;
						
						case 2: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.Timestamp = MdoDateUtil.DateTimeString2MDOTimestamp(cells[1]);
							break;
						
						case 3: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.Name = cells[1];
							break;
						
						case 4: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.Sample = obs.Sample + cells[1] + '\n';
							break;
						
						case 5: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.Specimen = obs.Specimen + cells[1] + '\n';
							break;
						
						case 6: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.AccessionNumber = cells[1];
							break;

						case 7: 
							if (cells.Length == 2)
							{
								obs.Text = obs.Text + cells[1] + '\n';
							}
							break;
					}
				}
			}
			if (obs != null)
			{
				data.Add(obs);
			}
			
			Microbiology[] returnArray = new Microbiology[data.Count];
			for (int i = 0; i < data.Count; i++)
			{
				returnArray[i] = (Microbiology) data[i];
			}
			return returnArray;
		}
		
		/// <summary>
		/// Parses nutritional assessments: type 2 sets the timestamp, and type 3 lines build the
		/// assessment text, each ending in a newline.
		/// </summary>
		public static NutritionalAssessment[] toNutritionalAssessment(string s, string protocol, bool detailAvail)
		{
			if (s == null)
			{
				return null;
			}
			IList data = new ArrayList();
			NutritionalAssessment obs = null;
			
			StringReader stringReader = new StringReader(s);
			string line = null;
			while ((line = stringReader.ReadLine()) != null)
			{
				if (line.Trim().Length >= 1)
				{
					string[] cells = StringUtils.split(line, StringUtils.CARROT);
					int type = int.Parse(cells[0]);
					String[] facilityNames;
					switch (type)
					{
						
						case 1: 
							if (obs != null)
							{
								data.Add(obs);
							}
							obs = new NutritionalAssessment();
							obs.IsDetailAvailable = detailAvail;
							obs.Protocol = protocol;
							if (cells.Length != 2)
							{
								continue;
							}
							if (cells[1].IndexOf(StringUtils.SEMICOLON) != -1) {
							    facilityNames = StringUtils.split(cells[1], StringUtils.SEMICOLON);
							    obs.Facility = facilityNames[0];
							    if ( ( facilityNames.Length <= 1 ) ) continue;
							    obs.SiteId = facilityNames[1];
							}
							else {
							    obs.Facility = cells[1];
							}							
							
							break;
						
						case 2: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.Timestamp = MdoDateUtil.DateTimeString2MDOTimestamp(cells[1]);
							break;
						
						case 3: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.Assessment = obs.Assessment + cells[1] + '\n';
							break;
					}
				}
			}
			if (obs != null)
			{
				data.Add(obs);
			}
			
			NutritionalAssessment[] returnArray = new NutritionalAssessment[data.Count];
			for (int i = 0; i < data.Count; i++)
			{
				returnArray[i] = (NutritionalAssessment) data[i];
			}
			return returnArray;
		}
		
		/// <summary>
		/// Parses nutritional status records, reading a timestamp and a status after each header.
		/// </summary>
		public static NutritionalStatus[] toNutritionalStatus(string s, string protocol, bool detailAvail)
		{
			if (s == null)
			{
				return null;
			}
			IList data = new ArrayList();
			NutritionalStatus obs = null;
			
			StringReader stringReader = new StringReader(s);
			string line = null;
			while ((line = stringReader.ReadLine()) != null)
			{
				if (line.Trim().Length >= 1)
				{
					string[] cells = StringUtils.split(line, StringUtils.CARROT);
					int type = int.Parse(cells[0]);
					String[] facilityNames;
					switch (type)
					{
						
						case 1: 
							if (obs != null)
							{
								data.Add(obs);
							}
							obs = new NutritionalStatus();
							obs.Protocol = protocol;
							obs.IsDetailAvailable = detailAvail;
							if (cells.Length != 2)
							{
								continue;
							}
							if (cells[1].IndexOf(StringUtils.SEMICOLON) != -1) {
							    facilityNames = StringUtils.split(cells[1], StringUtils.SEMICOLON);
							    obs.Facility = facilityNames[0];
							    if ( ( facilityNames.Length <= 1 ) ) continue;
							    obs.SiteId = facilityNames[1];
							}
							else {
							    obs.Facility = cells[1];
							}							
							
							break;
						
						case 2: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.Timestamp = MdoDateUtil.DateTimeString2MDOTimestamp(cells[1]);
							break;
						
						case 3: 
							if (cells.Length == 2)
							{
								obs.Status = cells[1];
							}
							break;
					}
				}
			}
			if (obs != null)
			{
				data.Add(obs);
			}
			
			NutritionalStatus[] returnArray = new NutritionalStatus[data.Count];
			for (int i = 0; i < data.Count; i++)
			{
				returnArray[i] = (NutritionalStatus) data[i];
			}
			return returnArray;
		}
		
		/// <summary>
		/// Reads id, name, date of birth, national id and, at position 5, an alternate name. When
		/// the alternate name differs from the name ignoring case, it becomes PrimaryName and the
		/// position 1 name becomes Alias. For example, 'ID^NAME,A^^^^NAME,B' gives primary NAME,B
		/// and alias NAME,A. Never returns null.
		/// </summary>
		private static Patient toPatient(string s, IFormat nameFormat, IFormat nationalIdFormat)
		{
			Patient datum = new Patient();
			String[] pieces = StringUtils.split(s, StringUtils.CARROT);
			datum.Id = pieces[0];
			IPersonName primary = (IPersonName) nameFormat.parse(pieces[1]);
			IPersonName alias = null;
			if ((pieces.Length > 5))
			{
				if (!(pieces[1].ToLower().Equals(pieces[5].ToLower())))
					alias = (IPersonName) nameFormat.parse(pieces[5]);
			}
			if (alias != null)
			{
				datum.PrimaryName = alias;
				datum.Alias = primary;
			}
			else 
			{
				datum.PrimaryName = primary;
			}
            // A two-field record ends after the name. A longer record must have a third field, an
            // empty date or national id is skipped, and the national id is read only when a fourth
            // field exists.
            if ( (pieces.Length != 2) ) {
                if ( !"".Equals(pieces[2]) ) {
                    datum.DOB = MdoDateUtil.DateTimeString2MDOTimestamp(pieces[2]);
                }
                if ( (pieces.Length > 3) && !"".Equals(pieces[3]) ) {
                    datum.NationalId = (INationalId) nationalIdFormat.parse(pieces[3]);
                }
            }
			return datum;
		}
		
		/// <summary>
		/// Parses problem-list records, trimming each value. Narrative, note narrative and exposure
		/// lines are joined through getCrAppendedString, so newlines appear only between lines. A
		/// line with just a type field gives null content and is skipped, except that a header
		/// still starts a new problem.
		/// </summary>
		public static IList toPatientProblem(string s, string protocol, bool detailAvail)
		{
			if (s == null)
			{
				return null;
			}
			IList data = new ArrayList();
			PatientProblem patientProblem = null;
			
			StringReader stringReader = new StringReader(s);
			string line = null;
			while ((line = stringReader.ReadLine()) != null)
			{
				if (line.Trim().Length >= 1)
				{
					string[] cells = StringUtils.split(line, StringUtils.CARROT);
					string content = null;
					// content is null for a line with only a type field; otherwise it is the
					// trimmed second field. Fields past the second are ignored here, unlike the
					// exact two-field rule of most parsers in this class.
					if ((cells.Length > 1) && cells[1]!=null)
					{
						content = cells[1].Trim();
					}
					int type = int.Parse(cells[0]);
					String[] facilityNames;
					switch (type)
					{
						
						case 1: 
							if (patientProblem != null)
							{
								data.Add(patientProblem);
							}
							patientProblem = new PatientProblem();
							patientProblem.Protocol = protocol;
							patientProblem.IsDetailAvailable = detailAvail;
							if (content == null)
							{
								continue;
							}
							if (content.IndexOf(StringUtils.SEMICOLON) != -1) {
							    facilityNames = StringUtils.split(content, StringUtils.SEMICOLON);
							    patientProblem.Facility = facilityNames[0];
							    if ( ( facilityNames.Length <= 1 ) ) continue;
							    patientProblem.SiteId = facilityNames[1];
							}
							else {
							    patientProblem.Facility = content;
							}							

							break;
						
						case 2: 
							if (content == null)
							{
								continue;
							}
							patientProblem.Status = content;
							break;

						case 3: 
							if (content == null)
							{
								continue;
							}
							patientProblem.ProviderNarrative = getCrAppendedString(patientProblem.ProviderNarrative, content);
							break;
						
						case 4: 
							if (content == null)
							{
								continue;
							}
							patientProblem.OnsetDate = MdoDateUtil.DateTimeString2MDOTimestamp(content);
							break;
						
						case 5: 
							if (content == null)
							{
								continue;
							}
							patientProblem.ModifiedDate = MdoDateUtil.DateTimeString2MDOTimestamp(content);
							break;
						
						case 6: 
							if (content == null)
							{
								continue;
							}
							patientProblem.Provider = content;
							break;
						
						case 7: 
							if (content == null)
							{
								continue;
							}
							patientProblem.NoteNarrative = getCrAppendedString(patientProblem.NoteNarrative, content);
							break;
						
						case 8: 
							if (content != null)
							{
								patientProblem.Exposures = getCrAppendedString(patientProblem.Exposures, content);
							}
							break;
					}
				}
			}
			if (patientProblem != null)
			{
				data.Add(patientProblem);
			}
			
			return data;
		}

		
		/// <summary>
		/// Parses one patient per non-blank line with toPatient. Returns null for null input;
		/// otherwise returns an array, which is empty when all lines are blank.
		/// </summary>
		public static Patient[] toPatients(string rtn, IFormat nameFormat, IFormat nationalIdFormat)
		{
			if (rtn == null) return null;
			IList data = new ArrayList();
			StringReader stringReader = new StringReader(rtn);
			string line = null;
			while ((line = stringReader.ReadLine()) != null)
			{
				if (line.Trim().Length >= 1)
				{
					Patient val = toPatient(line, nameFormat, nationalIdFormat);
                    if ( (val != null) ) 
                    {
                        data.Add(val);
                    }
				}
			}
			Patient[] returnPatientArray = new Patient[data.Count];
            int j = 0;
            System.Collections.IEnumerator patientEnumerator = data.GetEnumerator();
            while (patientEnumerator.MoveNext())
            {
                returnPatientArray[j] = (Patient) patientEnumerator.Current;
                j++;
            }
			return returnPatientArray;
		}
		
		/// <summary>
		/// Builds progress notes from single caret records, skipping empty entries and entries
		/// starting with a caret. Each note gets Facility from site.Name and a ReportType from the
		/// flags at position 13. reportIdMap keys notes by bare id, and treeMap keys them by
		/// site-qualified id. Both maps use Hashtable.Add, so a repeated id throws
		/// ArgumentException.
		/// </summary>
		public static IList toProgressNotes(string[] sRex, String protocol, IFacility site, bool detailAvailable)
		{
			IList reports = new ArrayList();
			IDictionary reportIdMap = new Hashtable();
			IDictionary treeMap = new Hashtable();
			
			for (int i = 0; i < sRex.Length; i++)
			{
				if (!"".Equals(sRex[i]) && !sRex[i].StartsWith(StringUtils.CARROT))
				{
					Report report = new Report();
					report.IsDetailAvailable = detailAvailable;
					report.Protocol = protocol;
					string[] pieces = StringUtils.split(sRex[i], StringUtils.CARROT);
					report.SiteId = pieces[0];
					report.Id = pieces[1];
					report.Facility = site.Name;
					report.Title = pieces[2];
					report.Timestamp = MdoDateUtil.DateTimeString2MDOTimestamp(pieces[3]);
					
					//handle author
					String[] nur = StringUtils.split(pieces[5],StringUtils.SEMICOLON);
					// Position 5 is id;signature;name and needs three pieces. An author is set
					// only when the id is not '0' and the signature piece is non-empty.
					if (!nur[0].Equals("0") && !nur[1].Equals("")) {
						Author auth = new Author();
						auth.Id = nur[0];
						auth.Name = nur[2];
						auth.Signature = nur[1];
						report.Author = auth;
					}
					if ((pieces.Length > 6))
					{
						report.Location = pieces[6];
					}
					// An empty image count field is skipped; a non-numeric one throws from
					// int.Parse.
					if ((pieces.Length > 11) && (pieces[11].Length > 0))
					{
						report.ImageCount = int.Parse(pieces[11]);
					}
					if ((pieces.Length > 13))
					{
						// Flags are characters within position 13: '+' means the note has addenda,
						// '<' a parent of ID notes, and '>' an ID note. A title containing
						// 'addendum', in any case, takes precedence over all flags. After that,
						// parent outranks ID note, and '+' only picks the with-addenda variant.
						// Example: flags '<+' with title 'NURSE NOTE' give
						// ID_NOTE_PARENT_WITH_ADDENDA_TYPE.
						bool hasAddenda = (pieces[13].IndexOf('+') > - 1);
						bool isIdNoteParent = (pieces[13].IndexOf('<') > - 1);
						bool isIdNote = (pieces[13].IndexOf('>') > - 1);
						int isAddendum;
						if ((report.Title == null) || (report.Title.ToLower().IndexOf("addendum") <= - 1))
						{
							isAddendum = 0;
						}
						else
						{
							isAddendum = 1;
						}
						if (isAddendum != 0)
						{
							report.ReportType = Report.ADDENDUM_TYPE;
						}
						else if (isIdNoteParent)
						{
							if (hasAddenda)
							{
								report.ReportType = Report.ID_NOTE_PARENT_WITH_ADDENDA_TYPE;
							}
							else
							{
								report.ReportType = Report.ID_NOTE_PARENT_TYPE;
							}
						}
						else if (isIdNote)
						{
							if (hasAddenda)
							{
								report.ReportType = Report.ID_NOTE_WITH_ADDENDA_TYPE;
							}
							else
							{
								report.ReportType = Report.ID_NOTE_TYPE;
							}
						}
						else if (hasAddenda)
						{
							report.ReportType = Report.PLAIN_REPORT_WITH_ADDENDA_TYPE;
						}
						else
						{
							report.ReportType = Report.PLAIN_REPORT_TYPE;
						}
					}
					//handle original report id
					if ((pieces.Length > 14) && pieces[14].Length > 1)
						report.OriginalReportID = pieces[14];
					// The original report id above is taken from position 14 only when it is
					// longer than one character. A one-character value leaves OriginalReportID
					// unset, and the note then has no parent link.
					reports.Add(report);
					reportIdMap.Add(report.Id, report);
					treeMap.Add(getReportId(report), report);
				}
			}
			
			// Addendum retyping runs before tree paths. Neither step changes list order, so notes
			// come back in input order.
			setupIDAddendums(reports, reportIdMap);
			setupTreePaths(reports, treeMap);
			return reports;
		}

		public static RadiologyReport[] toRadiologyReport(string s, mdo.dates.ITimeInterval interval, String protocol, mdo.version.IVersion cprsVersion, bool detailAvail)
		{
			if (s == null)
			{
				return null;
			}
			mdo.version.IVersion windowsVersion = new mdo.version.Version(1, 0, 27, 0);
			
			IList data = new ArrayList();
			RadiologyReport observation = null;
			
			StringReader stringReader = new StringReader(s);
			string line = null;
            String[] facilityNames;
			while ((line = stringReader.ReadLine()) != null)
			{
				if (!"".Equals(line.Trim()))
				{
					string[] cells = StringUtils.split(line, StringUtils.CARROT);
					int type = int.Parse(cells[0]);
					switch (type)
					{
						
						case 1: 
							if (observation != null)
							{
								data.Add(observation);
							}
							observation = new RadiologyReport();
							observation.Protocol = protocol;
							observation.IsDetailAvailable = detailAvail;
							if (cells.Length != 2)
							{
								continue;
							}
								
							    if ( cells[1].IndexOf(StringUtils.SEMICOLON) != -1 ) {
                                    facilityNames = StringUtils.split(cells[1], StringUtils.SEMICOLON);
							        observation.Facility = facilityNames[0];
							        if ( ( facilityNames.Length <= 1 ) ) continue;
    					            observation.SiteId = facilityNames[1];
							    } 
                                else {
							        observation.Facility = cells[1];        
							    }
							    							
							
							break;
						
						case 2: 
							if (cells.Length != 2)
							{
								continue;
							}
							observation.Timestamp = MdoDateUtil.DateTimeString2MDOTimestamp(cells[1]);
							break;
						
						case 3: 
							if (cells.Length != 2)
							{
								continue;
							}
							observation.ProcedureName = cells[1];
							break;

						case 4: 
							if (cells.Length != 2)
							{
								continue;
							}
							observation.Status = cells[1];
							break;

						case 5: 
							if (cells.Length != 2)
							{
								continue;
							}
							observation.CptCode = cells[1];
							break;
						
						case 6: 
							if (windowsVersion.CompareTo(cprsVersion) > 0)
							{
								if (cells.Length != 2)
								{
									continue;
								}
								observation.ClinicalHx = observation.ClinicalHx + cells[1] + '\n';
							}
							else
							{
								if (cells.Length != 2)
								{
									continue;
								}
								observation.ReasonForStudy = observation.ReasonForStudy + cells[1] + '\n';
							}
							break;
						
						case 7: 
							if (windowsVersion.CompareTo(cprsVersion) > 0)
							{
								if (cells.Length != 2)
								{
									continue;
								}
								observation.Impression = observation.Impression + cells[1] + '\n';
							}
							else
							{
								if (cells.Length != 2)
								{
									continue;
								}
								observation.ClinicalHx = observation.ClinicalHx + cells[1] + '\n';
							}
							break;
						
						case 8: 
							if (windowsVersion.CompareTo(cprsVersion) > 0)
							{
								if (cells.Length != 2)
								{
									continue;
								}
								observation.Report = observation.Report + cells[1] + '\n';
							}
							else
							{
								if (cells.Length != 2)
								{
									continue;
								}
								observation.Impression = observation.Impression + cells[1] + '\n';
							}
							break;
						
						case 9: 
							if (windowsVersion.CompareTo(cprsVersion) <= 0)
							{
								if (cells.Length == 2)
								{
									observation.Report = observation.Report + cells[1] + '\n';
								}
							}
							break;
					}
				}
			}
			if (observation != null)
			{
				data.Add(observation);
			}
			
			// Filtering happens after all reports are collected and works in place on data. The
			// array below therefore holds only reports inside the whole-day interval or without a
			// timestamp.
			filterRadiologyList(data, interval);
			RadiologyReport[] returnArray = new RadiologyReport[data.Count];
			for (int i = 0; i < data.Count; i++)
			{
				returnArray[i] = (RadiologyReport) data[i];
			}
			return returnArray;
		}

		/// <summary>
		/// Parses IV prescriptions. Additive lines accumulate with trailing newlines, while
		/// solutions, rate, schedule, start and stop take single values.
		/// </summary>
		public static RxIV[] toRxIV(string s, string protocol, bool detailAvail)
		{
			if (s == null)
			{
				return null;
			}
			IList data = new ArrayList();
			RxIV observation = null;
			
			StringReader stringReader = new StringReader(s);
			string line = null;
			while ((line = stringReader.ReadLine()) != null)
			{
				if (line.Trim().Length >= 1)
				{
					string[] cells = StringUtils.split(line, StringUtils.CARROT);
					int type = int.Parse(cells[0]);
					String[] facilityNames;
					switch (type)
					{
						
						case 1: 
							if (observation != null)
							{
								data.Add(observation);
							}
							observation = new RxIV();
							observation.IsDetailAvailable = detailAvail;
							observation.Protocol = protocol;
							if (cells.Length != 2)
							{
								continue;
							}
							if (cells[1].IndexOf(StringUtils.SEMICOLON) != -1) {
							    facilityNames = StringUtils.split(cells[1], StringUtils.SEMICOLON);
							    observation.Facility = facilityNames[0];
							    if ( ( facilityNames.Length <= 1 ) ) continue;
							    observation.SiteId = facilityNames[1];
							}
							else {
							    observation.Facility = cells[1];
							}							
							
							break;
						
						case 2: 
							if (cells.Length != 2)
							{
								continue;
							}
							observation.Additives = observation.Additives + cells[1] + '\n';
							break;
						
						case 3: 
							if (cells.Length != 2)
							{
								continue;
							}
							observation.Solutions = cells[1];
							break;
						
						case 4: 
							if (cells.Length != 2)
							{
								continue;
							}
							observation.Rate = cells[1];
							break;
						
						case 5: 
							if (cells.Length != 2)
							{
								continue;
							}
							observation.Schedule = cells[1];
							break;
						
						case 6: 
							if (cells.Length != 2)
							{
								continue;
							}
							observation.StartDate = MdoDateUtil.DateTimeString2MDOTimestamp(cells[1]);
							break;
						
						case 7: 
							if (cells.Length == 2)
							{
								observation.StopDate = MdoDateUtil.DateTimeString2MDOTimestamp(cells[1]);
							}
							break;
					}
				}
			}
			if (observation != null)
			{
				data.Add(observation);
			}
			
			RxIV[] returnArray = new RxIV[data.Count];
			for (int i = 0; i < data.Count; i++)
			{
				returnArray[i] = (RxIV) data[i];
			}
			return returnArray;
		}

		/// <summary>
		/// Parses outpatient prescriptions, splitting each line at its first caret only when that
		/// caret is past position 0. A line without such a caret gets type 0, which no case
		/// handles; a line ending in a caret gives an empty value. A non-numeric type throws from
		/// int.Parse. Each finished prescription is passed to RxopHelper.addToListByExpireDate with
		/// the time argument rather than added directly. Types 13 and above 16 are ignored.
		/// </summary>
		public static IList toRxop(string s, mdo.dates.ITimeInterval time, string protocol, bool detailAvailable)
		{
			if (s == null)
			{
				return null;
			}
			IList data = new ArrayList();
			Rxop observation = null;
			
			StringReader stringReader = new StringReader(s);
			string line = null;
			while ((line = stringReader.ReadLine()) != null)
			{
				if (!"".Equals(line.Trim()))
				{
					string cell = "0";
					string cell2 = "";
					int windowsFile = line.IndexOf(StringUtils.CARROT);
					if (windowsFile > 0)
					{
						cell = line.Substring(0, (windowsFile) - (0));
						if (windowsFile != line.Length - StringUtils.CARROT.Length)
						{
							cell2 = line.Substring(windowsFile + StringUtils.CARROT.Length);
						}
					}
					int type = int.Parse(cell);
					String[] facilityNames;
					switch (type)
					{
						
						case 1: 
							if (observation != null)
							{
								RxopHelper.addToListByExpireDate(data, observation, time);
							}
							observation = new Rxop();
							observation.IsDetailAvailable = detailAvailable;
							observation.Protocol = protocol;
							// The header value has no field-count check here, so an empty value
							// leaves Facility empty and SiteId unset.
							if (cell2.IndexOf(StringUtils.SEMICOLON) != -1) {
							    facilityNames = StringUtils.split(cell2, StringUtils.SEMICOLON);
							    observation.Facility = facilityNames[0];
							    if ( ( facilityNames.Length <= 1 ) ) continue;
							    observation.SiteId = facilityNames[1];
							}
							else {
							    observation.Facility = cell2;
							}
							
							break;
						
						case 2: 
							observation.Name = cell2;
							break;
						
						case 3: 
							observation.Id = cell2;
							break;
						
						case 4: 
							// RxNum is set only for a non-empty value, so a blank prescription
							// number leaves the property at its default rather than wrapping an
							// empty string.
							if ((cell2 != null) && (cell2.Length > 0))
							{
								observation.RxNum = new RxNumberText(cell2);
							}
							break;
						
						case 5: 
							observation.Status = cell2;
							break;
						
						case 6: 
							observation.Qty = cell2;
							break;
						
						case 7: 
							observation.ExpireOrCancelDate = MdoDateUtil.DateTimeString2MDOTimestamp(cell2);
							break;
						
						case 8: 
							observation.IssueDate = MdoDateUtil.DateTimeString2MDOTimestamp(cell2);
							break;
						
						case 9: 
							observation.LastFillDate = MdoDateUtil.DateTimeString2MDOTimestamp(cell2);
							break;
						
						case 10: 
							observation.Rem = cell2;
							break;
						
						case 11: 
							observation.Provider = cell2;
							break;
						
						case 12: 
							observation.Cost = new DoubleText(cell2);
							break;
						
						case 14: 
							// Sig lines accumulate with trailing newlines; every other field keeps
							// the last value seen.
							observation.Sig = observation.Sig + cell2 + '\n';
							break;
						
						case 15: 
							observation.PharmID = cell2;
							break;
						
						case 16: 
							observation.OrderNum = cell2;
							break;
					}
				}
			}
			if (observation != null)
			{
				RxopHelper.addToListByExpireDate(data, observation, time);
			}
			return data;
		}

		/// <summary>
		/// Gives the same result as getRxopErrorList: a one-item list holding an error prescription
		/// whose text ends with the exception message when one is given.
		/// </summary>
		public static IList toRxopError(System.Exception ex, ITimeInterval time, string protocol, ISite site)
		{
			IRxop errorRxop = getErrorRxop(time, protocol, site);
			if (ex != null)
			{
				errorRxop.Text = errorRxop.Text + "\n" + ex.Message;
			}
			return CollectionUtils.getListOfOneItem(errorRxop);
		}

		/// <summary>
		/// Parses supplemental feeding records: order and cancel dates, then the 10am, 2pm and 8pm
		/// feedings.
		/// </summary>
		public static SuppFeeding[] toSuppFeeding(string s, string protocol, bool detailAvail)
		{
			if (s == null)
			{
				return null;
			}
			IList data = new ArrayList();
			SuppFeeding observation = null;
			
			StringReader stringReader = new StringReader(s);
			string line = null;
			while ((line = stringReader.ReadLine()) != null)
			{
				if (line.Trim().Length >= 1)
				{
					string[] cells = StringUtils.split(line, StringUtils.CARROT);
					int type = int.Parse(cells[0]);
					String[] facilityNames;
					switch (type)
					{
						
						case 1: 
							if (observation != null)
							{
								data.Add(observation);
							}
							observation = new SuppFeeding();
							observation.IsDetailAvailable = detailAvail;
							observation.Protocol = protocol;
							if (cells.Length != 2)
							{
								continue;
							}
							if (cells[1].IndexOf(StringUtils.SEMICOLON) != -1) {
							    facilityNames = StringUtils.split(cells[1], StringUtils.SEMICOLON);
							    observation.Facility = facilityNames[0];
							    if ( ( facilityNames.Length <= 1 ) ) continue;
							    observation.SiteId = facilityNames[1];
							}
							else {
							    observation.Facility = cells[1];
							}							
							
							break;
						
						case 2: 
							if (cells.Length != 2)
							{
								continue;
							}
							observation.OrderDate = MdoDateUtil.DateTimeString2MDOTimestamp(cells[1]);
							break;
						
						case 3: 
							if (cells.Length != 2)
							{
								continue;
							}
							observation.CancelDate = MdoDateUtil.DateTimeString2MDOTimestamp(cells[1]);
							break;
						
						case 4: 
							if (cells.Length != 2)
							{
								continue;
							}
							observation.Feeding10am = cells[1];
							break;
						
						case 5: 
							if (cells.Length != 2)
							{
								continue;
							}
							observation.Feeding2pm = cells[1];
							break;
						
						case 6: 
							if (cells.Length == 2)
							{
								observation.Feeding8pm = cells[1];
							}
							break;
					}
				}
			}
			if (observation != null)
			{
				data.Add(observation);
			}
			
			SuppFeeding[] returnArray = new SuppFeeding[data.Count];
			for (int i = 0; i < data.Count; i++)
			{
				returnArray[i] = (SuppFeeding) data[i];
			}
			return returnArray;
		}

		/// <summary>
		/// Treats each non-blank line as a complete surgery record with no type field: 0 facility
		/// with an optional ;site id, 1 IEN, 2 date-time, and optional 3 procedure and 4 surgeon.
		/// Positions 6 to 10 carry labelled values whose 'LAB WORK-', 'STATUS-', 'SPEC-', 'DICT-'
		/// and 'TRANS-' prefixes are stripped; the last two are then parsed as dates. Position 5 is
		/// not read, and at least three fields are needed.
		/// </summary>
		public static SurgeryReport[] toSurgeryReport(string s, string protocol, bool detailAvail)
		{
			if (s == null)
			{
				return null;
			}
			IList data = new ArrayList();
			SurgeryReport observation = null;
			
			StringReader stringReader = new StringReader(s);
			string line = null;
			while ((line = stringReader.ReadLine()) != null)
			{
				if (line.Trim().Length >= 1)
				{
					string[] fields = StringUtils.split(line, StringUtils.CARROT);
					observation = new SurgeryReport();
					observation.IsDetailAvailable = detailAvail;
					observation.Protocol = protocol;
					// A facility field without a semicolon is all facility. With one, the site id
					// is set only when a second piece exists.
					if (fields[0].IndexOf(StringUtils.SEMICOLON) != -1)
					{
						string[] v = StringUtils.split(fields[0], StringUtils.SEMICOLON);
						observation.Facility = v[0];
						if (v.Length > 1)
						{
							observation.SiteId = v[1];
						}
					}
					else
					{
						observation.Facility = fields[0];
					}
					observation.IEN = fields[1];
					observation.Timestamp = MdoDateUtil.DateTimeString2MDOTimestamp(fields[2]);
					if (fields.Length > 3)
					{
						observation.Procedure = fields[3];
					}
					if (fields.Length > 4)
					{
						observation.Surgeon = fields[4];
					}
					if (fields.Length > 6)
					{
						observation.LabWork = getStringAfter("LAB WORK-", fields[6]);
					}
					if (fields.Length > 7)
					{
						string sStatus = getStringAfter("STATUS-", fields[7]);
						// Parentheses become spaces and the result is trimmed, so
						// 'STATUS-(COMPLETED)' gives 'COMPLETED'. A status without the prefix is
						// cleaned the same way.
						sStatus = sStatus.Replace('(', ' ').Replace(')', ' ').Trim();
						observation.Status = sStatus;
					}
					if (fields.Length > 8)
					{
						observation.Specialty = getStringAfter("SPEC-", fields[8]);
					}
					if (fields.Length > 9)
					{
						// getSurgeryDate converts the remaining text with
						// DateTimeString2MDOTimestamp, the same conversion used for position 2.
						observation.DictationTimestamp = getSurgeryDate(getStringAfter("DICT-", fields[9]));
					}
					if (fields.Length > 10)
					{
						observation.TranscriptionTimestamp = getSurgeryDate(getStringAfter("TRANS-", fields[10]));
					}
					data.Add(observation);
				}
			}

			SurgeryReport[] returnArray = new SurgeryReport[data.Count];
			for (int i = 0; i < data.Count; i++)
			{
				returnArray[i] = (SurgeryReport) data[i];
			}
			return returnArray;
		}

		/// <summary>
		/// Parses surgical pathology. Types 3, 5 to 8 and 10 append lines with trailing newlines to
		/// their fields. Type 9 has no case of its own, so it joins every other unhandled type in
		/// Miscellaneous.
		/// </summary>
		public static IList toSurgicalPathology(string s, String protocol, bool detailAvailable)
		{
			if (s == null)
			{
				return null;
			}
			IList data = new ArrayList();
			SurgicalPathology obs = null;
			
			StringReader stringReader = new StringReader(s);
			string line = null;
			while ((line = stringReader.ReadLine()) != null)
			{
				if (!"".Equals(line.Trim()))
				{
					string[] cells = StringUtils.split(line, StringUtils.CARROT);
					int type = int.Parse(cells[0]);
					String[] facilityNames;
					switch (type)
					{
						
						case 1: 
							if (obs != null)
							{
								data.Add(obs);
							}
							obs = new SurgicalPathology();
							obs.IsDetailAvailable = detailAvailable;
							obs.Protocol = protocol;
							if (cells.Length != 2)
							{
								continue;
							}
							if (cells[1].IndexOf(StringUtils.SEMICOLON) != -1) {
							    facilityNames = StringUtils.split(cells[1], StringUtils.SEMICOLON);
							    obs.Facility = facilityNames[0];
							    if ( ( facilityNames.Length <= 1 ) ) continue;
							    obs.SiteId = facilityNames[1];
							}
							else {
							    obs.Facility = cells[1];
							}							
							
							break;
						
						case 2: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.CollectionDate = MdoDateUtil.DateTimeString2MDOTimestamp(cells[1]);
							break;
						
						case 3: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.Specimen = obs.Specimen + cells[1] + '\n';
							break;
						
						case 4: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.AccessionNumber = cells[1];
							break;
						
						case 5: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.ClinicalHx = obs.ClinicalHx + cells[1] + '\n';
							break;
						
						case 6: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.Description = obs.Description + cells[1] + '\n';
							break;
						
						case 7: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.Exam = obs.Exam + cells[1] + '\n';
							break;
						
						case 8: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.SupplementaryReport = obs.SupplementaryReport + cells[1] + '\n';
							break;
						
						case 10: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.Diagnosis = obs.Diagnosis + cells[1] + '\n';
							break;
						
						default: 
							if (cells.Length != 2)
							{
								continue;
							}
							obs.Miscellaneous = obs.Miscellaneous + cells[1] + '\n';
							break;
					}
				}
			}
			if (obs != null)
			{
				data.Add(obs);
			}

			return data;
		}

		/// <summary>
		/// Parses SurgicalPathology in the type-prefixed layout handled by fillLabs. Null input
		/// returns null before fillLabs is reached.
		/// </summary>
		public static IList toSurgicalPathology27(string data, string protocol, bool detailAvailable)
		{
			if (data == null)
			{
				return null;
			}
			return ParseHelper.fillLabs(data, protocol, typeof(SurgicalPathology), detailAvailable);
		}

		/// <summary>
		/// Parses tube feeding records: order and cancel dates, plus product, strength, quantity,
		/// daily volume and daily calories as single values, with comment lines ending in newlines.
		/// </summary>
		public static TubeFeeding[] toTubeFeeding(string s, string protocol, bool detailAvail)
		{
			if (s == null)
			{
				return null;
			}
			IList data = new ArrayList();
			TubeFeeding observation = null;
			
			StringReader stringReader = new StringReader(s);
			string line = null;
			while ((line = stringReader.ReadLine()) != null)
			{
				if (line.Trim().Length >= 1)
				{
					string[] cells = StringUtils.split(line, StringUtils.CARROT);
					int type = int.Parse(cells[0]);
					String[] facilityNames;
					switch (type)
					{
						
						case 1: 
							if (observation != null)
							{
								data.Add(observation);
							}
							observation = new TubeFeeding();
							observation.IsDetailAvailable = detailAvail;
							observation.Protocol = protocol;
							if (cells.Length != 2)
							{
								continue;
							}
							if (cells[1].IndexOf(StringUtils.SEMICOLON) != -1) {
							    facilityNames = StringUtils.split(cells[1], StringUtils.SEMICOLON);
							    observation.Facility = facilityNames[0];
							    if ( ( facilityNames.Length <= 1 ) ) continue;
							    observation.SiteId = facilityNames[1];
							}
							else {
							    observation.Facility = cells[1];
							}							
							
							break;
						
						case 2: 
							if (cells.Length != 2)
							{
								continue;
							}
							observation.OrderDate = MdoDateUtil.DateTimeString2MDOTimestamp(cells[1]);
							break;
						
						case 3: 
							if (cells.Length != 2)
							{
								continue;
							}
							observation.CancelDate = MdoDateUtil.DateTimeString2MDOTimestamp(cells[1]);
							break;
						
						case 4: 
							if (cells.Length != 2)
							{
								continue;
							}
							observation.Product = cells[1];
							break;
						
						case 5: 
							if (cells.Length != 2)
							{
								continue;
							}
							observation.Strength = cells[1];
							break;
						
						case 6: 
							if (cells.Length != 2)
							{
								continue;
							}
							observation.Quantity = cells[1];
							break;
						
						case 7: 
							if (cells.Length != 2)
							{
								continue;
							}
							observation.DailyCCs = cells[1];
							break;
						
						case 8: 
							if (cells.Length != 2)
							{
								continue;
							}
							observation.DailyKCals = cells[1];
							break;
						
						case 9: 
							if (cells.Length == 2)
							{
								observation.Comment = observation.Comment + cells[1] + '\n';
							}
							break;
					}
				}
			}
			if (observation != null)
			{
				data.Add(observation);
			}
			
			TubeFeeding[] returnArray = new TubeFeeding[data.Count];
			for (int i = 0; i < data.Count; i++)
			{
				returnArray[i] = (TubeFeeding) data[i];
			}
			return returnArray;
		}

		/// <summary>
		/// Parses unit-dose records: IEN, drug name, dose, status, start and stop dates, and route,
		/// each a single value.
		/// </summary>
		public static UnitDose[] toUnitDose(string s, string protocol, bool detailAvail)
		{
			if (s == null)
			{
				return null;
			}
			IList data = new ArrayList();
			UnitDose observation = null;
			
			StringReader stringReader = new StringReader(s);
			string line = null;
			while ((line = stringReader.ReadLine()) != null)
			{
				if (line.Trim().Length >= 1)
				{
					string[] cells = StringUtils.split(line, StringUtils.CARROT);
					int type = int.Parse(cells[0]);
					String[] facilityNames;
					switch (type)
					{
						
						case 1: 
							if (observation != null)
							{
								data.Add(observation);
							}
							observation = new UnitDose();
							observation.Protocol = protocol;
							observation.IsDetailAvailable = detailAvail;
							if (cells.Length != 2)
							{
								continue;
							}
							if (cells[1].IndexOf(StringUtils.SEMICOLON) != -1) {
							    facilityNames = StringUtils.split(cells[1], StringUtils.SEMICOLON);
							    observation.Facility = facilityNames[0];
							    if ( ( facilityNames.Length <= 1 ) ) continue;
							    observation.SiteId = facilityNames[1];
							}
							else {
							    observation.Facility = cells[1];
							}							
							
							break;
						
						case 2: 
							if (cells.Length != 2)
							{
								continue;
							}
							observation.IEN = cells[1];
							break;
						
						case 3: 
							if (cells.Length != 2)
							{
								continue;
							}
							observation.DrugName = cells[1];
							break;
						
						case 4: 
							if (cells.Length != 2)
							{
								continue;
							}
							observation.Dose = cells[1];
							break;
						
						case 5: 
							if (cells.Length != 2)
							{
								continue;
							}
							observation.Status = cells[1];
							break;
						
						case 6: 
							if (cells.Length != 2)
							{
								continue;
							}
							observation.StartDate = MdoDateUtil.DateTimeString2MDOTimestamp(cells[1]);
							break;
						
						case 7: 
							if (cells.Length != 2)
							{
								continue;
							}
							observation.StopDate = MdoDateUtil.DateTimeString2MDOTimestamp(cells[1]);
							break;
						
						case 8: 
							if (cells.Length == 2)
							{
								observation.Route = cells[1];
							}
							break;
					}
				}
			}
			if (observation != null)
			{
				data.Add(observation);
			}
			
			UnitDose[] returnArray = new UnitDose[data.Count];
			for (int i = 0; i < data.Count; i++)
			{
				returnArray[i] = (UnitDose) data[i];
			}
			return returnArray;
		}
		
		/// <summary>
		/// Creates a user for each line whose first field StringUtils.isNumeric accepts. That field
		/// is recorded as the user's id at site.Id, and the second field is parsed into PrimaryName
		/// with nameFormat. Other lines are skipped. Null data returns null, and no matching lines
		/// give an empty array.
		/// </summary>
		public static IUser[] toUsers(ISite site, string data, IFormat nameFormat)
		{
			if (data == null)
				return null;
			IList users = new ArrayList();
			StringReader stringReader = new StringReader(data);
			string line = null;
			while ((line = stringReader.ReadLine()) != null)
			{
				if (line.Trim().Length >= 1)
				{
					String[] parts = StringUtils.split(line, StringUtils.CARROT);
					if (StringUtils.isNumeric(parts[0]))
					{
						IUser datum = UserFactory.createUser(site);
						datum.addSiteId(site.Id, parts[0]);
						datum.PrimaryName = (IPersonName) nameFormat.parse(parts[1]);
						users.Add(datum);
					}
				}
			}
			
			IUser[] returnArray = new IUser[users.Count];
			for (int i = 0; i < users.Count; i++)
			{
				returnArray[i] = (IUser) users[i];
			}
			return returnArray;
		}
			
		/// <summary>
		/// Returns a new interval from the start of the first day (time 000000) to the last second
		/// of the last day (235959). A report timed at any point on either end day therefore passes
		/// filterRadiologyList. The argument is not modified.
		/// </summary>
		protected static mdo.dates.ITimeInterval widenQueryDays(mdo.dates.ITimeInterval time)
		{
			return new TimeInterval(new MdoDate(time.FromDate.Date, "000000"), new MdoDate(time.ToDate.Date, "235959"));
		}
		
		/// <summary>
		/// Reads a counted layout: a header line of type, date and value counts, then that many
		/// type lines as id^...^name, date lines as id^date-time, and value lines as
		/// dateId^typeId^value. A header of '2^1^3' means two type lines, one date line, then three
		/// value lines. Values are resolved through the two maps, so each must name a date and type
		/// listed earlier. Null or empty data, '0^0^0', or all-zero counts give null.
		/// </summary>
		public static IList ToVitalObservations(String data)
		{
			if (data == null || data.Length < 1) {
				return null;
			}
			
			StringReader strReader = new StringReader(data);
			string line = strReader.ReadLine();
			if ("0^0^0".Equals(line)) {
				return null;
			}
			String[] counts = StringUtils.split(line, StringUtils.CARROT);
			int typeCount = Int32.Parse(counts[0]);
			int dateCount = Int32.Parse(counts[1]);
			int valueCount = Int32.Parse(counts[2]);
			if (typeCount == 0 && dateCount == 0 && valueCount == 0) {
				return null;
			}
			if (valueCount > 0) {
				// Values cannot be resolved without both a type section and a date section, so
				// nonzero values with either count at zero throw ArgumentException listing the
				// three counts.
				if (typeCount == 0 || dateCount == 0) {
					throw new System.ArgumentException(String.Format("val count {0}, type count {1}, date count {2}", valueCount, typeCount, dateCount));
				}
			}
			
			IDictionary<String, String> typeMap = new Dictionary<String, String>(typeCount);
			int i;
			String[] pieces;
			for (i = 0; i < typeCount; i++) {
				line = strReader.ReadLine();
				pieces = StringUtils.split(line, StringUtils.CARROT);
				// Only the third field of a type line, its name, is kept. Dictionary.Add throws
				// ArgumentException on a repeated type id, and the same holds for date ids below.
				typeMap.Add(pieces[0], pieces[2]);
			}
			
			IDictionary<String, MdoDate> dateMap = new Dictionary<String, MdoDate>(dateCount);
			for (i = 0; i < dateCount; i++) {
				line = strReader.ReadLine();
				pieces = StringUtils.split(line, StringUtils.CARROT);
				dateMap.Add(pieces[0], MdoDateUtil.DateTimeString2MDOTimestamp(pieces[1]));
			}
			
			IList observations = new ArrayList(valueCount);
			for (i = 0; i < valueCount; i++) {
				line = strReader.ReadLine();
				pieces = StringUtils.split(line, StringUtils.CARROT);
				Observation observation = new Observation();
				observation.IsErrorEntry = false;
				// The indexers throw KeyNotFoundException when a value refers to a date or type id
				// not listed above. The type name is mapped to a title, and the raw value is then
				// read according to that title.
				observation.Timestamp = dateMap[pieces[0]];
				observation.TypeTitle = VitalHelper.GetTypeTitleFromVistaName(typeMap[pieces[1]]);
				observation.ObservationValue = VitalHelper.GetVitalValueFromTypeTitle(observation.TypeTitle, pieces[2]);
				observations.Add(observation);
			}
				
			return observations;
		}
	
		/// <summary>
		/// Matched by index with ReplaceChars: entry i here is replaced by entry i there. Space
		/// padding limits matches to whole words between spaces. '-Va' has no trailing space, so it
		/// matches after any hyphen, as in 'Non-Va' from the casing pass.
		/// </summary>
		protected static string[] SearchChars = new string[]{
            " Ii ", 
            " Iii ", 
            " Iv ", 
            " Vi ", 
            " Vii ", 
            " Viii ", 
            " Ix ", 
            "-Va"
        };
		
		/// <summary>
		/// Each entry must sit at the same index as its search form and have the same length, since
		/// MixedCaseHelper resumes scanning using the search form's length.
		/// </summary>
		protected static string[] ReplaceChars = new string[]{
            " II ", 
            " III ", 
            " IV ", 
            " VI ", 
            " VII ", 
            " VIII ", 
            " IX ", 
            "-VA"
        };
	}
}
