/*
 * Covers domain rules outside parsing: error rows built from an exception for a site, and status
 * text read by Medication. It also covers consult and component ids split from delimited text,
 * version ordering and ranges, the notes tree with its node-first walk, and the log4net renderers
 * for StopWatch and StringTemplate. The helpers site() and note() build fresh inputs. The last
 * test writes a template file into a new temp directory for StringTemplateGroup to load.
 */
using System;
using System.Collections;
using System.IO;
using Antlr.StringTemplate;
using log4net.ObjectRenderer;
using veldania.med.garrolor.util.metrics;
using veldania.med.mdo;
using veldania.med.mdo.dao.cds;
using veldania.med.mdo.site;
using veldania.med.mdo.text;
using veldania.med.mdo.version;
using Xunit;

namespace Backend.Tests.Domain
{
	public class RuleTests
	{
		static ISite site()
		{
			return new Site("506", "ANN ARBOR");
		}

		[Fact]
		public void ErrorRowsCarryTheSiteAndTheRootCause()
		{
			Exception ex = new Exception("outer", new InvalidOperationException("broker down"));
			// The row's text names the innermost exception's type and message, not the outer one.
			// Reactants are set to "===", and the timestamp is the all-nines value that sorts
			// after real dates.
			IAllergyRpt allergy = ErrorDataHelper.getAllergyError(site(), ex, "VISTA");
			Assert.True(allergy.IsErrorEntry);
			Assert.Equal("506", allergy.SiteId);
			Assert.Equal("VISTA", allergy.Protocol);
			Assert.Equal("===", allergy.Reactants);
			Assert.Contains("InvalidOperationException:broker down", allergy.Text);
			Assert.Equal("99999999.999999", allergy.Timestamp.ToString());

			Rxop rx = ErrorDataHelper.getRxopError(site(), ex, "CDS");
			Assert.True(rx.IsErrorEntry);
			// Error rows use RowId -1.
			Assert.Equal(-1, rx.RowId);

			IList allergies = new AllergyErrorFactory().getErrorItemList(site(), "timeout", "CDS");
			Assert.Contains("timeout", ((IAllergyRpt)allergies[0]).Text);
			// With a null exception, Standardized holds the protocol followed by " error", and
			// Facility is taken from the site name.
			IObservation vital = (IObservation)new VitalsErrorFactory().getErrorItemList(site(), (Exception)null, "CDS")[0];
			Assert.Equal("CDS error", vital.Standardized);
			Assert.Equal("ANN ARBOR", vital.Facility);
		}

		[Fact]
		public void DomainRulesReadVistaValues()
		{
			Medication med = new Medication();
			// Status checks ignore case.
			med.Status = "active";
			Assert.True(med.IsActive);
			med.Status = "PENDING";
			Assert.True(med.IsPending && !med.IsActive);
			med.Status = "DISCONTINUED BY PROVIDER";
			Assert.True(med.IsInactive);
			// "NON-VERIFIED (CSA)" also reads as pending, so pending covers more than the literal
			// word.
			med.Status = "NON-VERIFIED (CSA)";
			Assert.True(med.IsPending);
			// A longer status such as "CURRENTLY ACTIVE" still counts as active.
			med.Status = "CURRENTLY ACTIVE";
			Assert.True(med.IsActive);
			Assert.Equal("Unit Dose", MedicationType.createUnitDose().Text);
			Assert.NotEqual(VisitType.createInpatient(), VisitType.createOutpatient());

			// Caret fields are taken by position: the first is the id, the second a VistA
			// timestamp, the third the status (wrapped in parentheses), the fourth the service and
			// the eighth the order id.
			ConsultVA consult = new ConsultVA("123^3040812.1123^ACTIVE^CARDIOLOGY^Consult^^^456^C");
			Assert.Equal("123", consult.ConsultIEN);
			Assert.Equal("20040812.112300", consult.ConsultDate.ToString());
			Assert.Equal("(ACTIVE)", consult.Status);
			Assert.Equal("456", consult.OrderIEN);
			Assert.Equal("CARDIOLOGY", consult.Service);
			Assert.True(consult.IsConsult);
			Assert.False(new ConsultVA("124^3040812^PENDING^IFC^Procedure^^^457^R").IsConsult);

			AHComponent component = new AHComponent();
			// The id splits at the semicolon: the part before becomes SegSub and the part after
			// becomes ComponentSegment.
			component.Id = "12;GMTS(142.1";
			Assert.Equal("GMTS(142.1", component.ComponentSegment);
			Assert.Equal("12", component.SegSub);

			Assert.True(Report.PLAIN_REPORT_WITH_ADDENDA_TYPE.IsAddendaParent);
			Assert.False(Report.PLAIN_REPORT_WITH_ADDENDA_TYPE.IsAddendum);
			Assert.True(Report.ID_NOTE_ADDENDUM_TYPE.IsAddendum);
		}

		[Fact]
		public void VersionsOrderAndRange()
		{
			IVersion[] versions = { new veldania.med.mdo.version.Version("1.0.31.4"), null, new veldania.med.mdo.version.Version("1.0.31.12"), new veldania.med.mdo.version.Version("1.0.30") };
			Assert.True(versions[0].CompareTo(versions[2]) < 0);
			IVersionRange range = VersionUtil.getRange(versions);
			// A three-part version prints with a fourth part of 0.
			Assert.Equal("1.0.30.0", range.Lowest.ToString());
			Assert.Equal("1.0.31.12", range.Highest.ToString());
			// The three-part 1.0.30 makes the revisions differ, and a null array counts as common.
			Assert.False(VersionUtil.isRevisionCommon(versions));
			Assert.True(VersionUtil.isRevisionCommon(new IVersion[] { versions[0], versions[2] }));
			Assert.True(VersionUtil.isRevisionCommon(null));
			// A part that is not a number reads as 0.
			Assert.Equal(0, new veldania.med.mdo.version.Version("2.x").Minor);
		}

		static Report note(string id, string path)
		{
			Report report = new Report();
			report.Id = id;
			report.TreePath = path;
			return report;
		}

		[Fact]
		public void NoteTreeIsWalkedNodeFirstInSortedOrder()
		{
			NotesTreeFactory factory = new NotesTreeFactory(new IReport[] {
				note("2", "/2"), note("1a", "/1/1a"), note("1", "/1"), note("1b", "/1/1b"), note("3", "/3") });
			ITree tree = factory.getTree();
			Assert.Equal("root", tree.Object);
			Assert.Equal(3, tree.Children.Count);
			ITreeIterator walk = TreeIteratorFactory.getNodeFirstIterator(tree, factory);
			IList order = new ArrayList();
			while (walk.MoveNext())
			{
				order.Add(walk.Current is IReport ? ((IReport)walk.Current).Id : walk.Current);
			}
			// The walk visits each parent before its children and siblings in sorted order, so
			// "1a" and "1b" come between "1" and "2".
			Assert.Equal(new ArrayList { "root", "1", "1a", "1b", "2", "3" }, order);
			// With no notes the root's Children is null, not an empty list.
			Assert.Null(new NotesTreeFactory(new IReport[0]).getTree().Children);
		}

		[Fact]
		public void LogRenderersPrintWatchesAndTemplates()
		{
			StopWatch watch = new StopWatch("multiSite");
			watch.start("allergies");
			Assert.True(watch.isRunning());
			// Starting a running watch throws, and so does stopping a stopped one.
			Assert.ThrowsAny<Exception>(() => watch.start("labs"));
			watch.stop();
			Assert.ThrowsAny<Exception>(() => watch.stop());
			StringWriter writer = new StringWriter();
			// The rendered text includes both the watch name and the task name.
			new StopWatchLogRenderer().RenderObject(new RendererMap(), watch, writer);
			Assert.Contains("multiSite", writer.ToString());
			Assert.Contains("allergies", writer.ToString());

			string dir = Path.Combine(Path.GetTempPath(), "log-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			// The group loads "query.st" by name from the directory, so the file has to exist
			// before GetInstanceOf("query").
			File.WriteAllText(Path.Combine(dir, "query.st"), "select $what$");
			StringTemplate template = new StringTemplateGroup("log", dir).GetInstanceOf("query");
			template.SetAttribute("what", "allergies");
			writer = new StringWriter();
			new StringTemplateLogRenderer().RenderObject(new RendererMap(), template, writer);
			// Output lists the attributes as name=value and also contains the filled-in template.
			Assert.Contains("what=allergies", writer.ToString());
			Assert.Contains("select allergies", writer.ToString());
		}
	}
}
