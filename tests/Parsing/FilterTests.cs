/*
 * Exercises filters and transforms that edit a list of AllergyRpt rows in place. The duplicate
 * filters drop one protocol's copy when the other protocol has a matching row. Other filters
 * remove no-known-allergy rows or rows matching property patterns, and a transform changes the
 * values of matching rows. Each filter is configured through its properties, then apply changes
 * the list it is given.
 */
using System.Collections;
using veldania.med.mdo;
using veldania.med.mdo.parsing.transform;
using Xunit;

namespace Backend.Tests.Parsing
{
	public class FilterTests
	{
		static AllergyRpt allergy(string reactants, string protocol, string facility)
		{
			AllergyRpt row = new AllergyRpt();
			row.Reactants = reactants;
			row.Protocol = protocol;
			row.Facility = facility;
			return row;
		}

		[Fact]
		public void DuplicateFiltersDropTheCopyFromTheOtherProtocol()
		{
			AllergyRpt vista = allergy("PENICILLIN", "VISTA", "ALBANY"), cds = allergy("PENICILLIN", "CDS", "ALBANY");
			AllergyRpt cdsOnly = allergy("LATEX", "CDS", "ALBANY"), otherSite = allergy("PENICILLIN", "CDS", "TROY");
			AllergyRpt stranger = allergy("PENICILLIN", "NHIN", "ALBANY");

			DuplicateFilter keepVista = new DuplicateFilter();
			keepVista.PropertiesToMatch = new[] { "Reactants@4" };
			keepVista.KeepingProtocol = "vista";
			keepVista.ToMatchProtocol = "CDS";
			IList rows = new ArrayList { vista, cds, cdsOnly, otherSite, stranger };
			keepVista.apply(rows);
			// The CDS row that matches the VistA row at the same facility is dropped. Rows from
			// other protocols or facilities, or with no match, stay, and the list is reordered as
			// shown.
			Assert.Equal(new ArrayList { stranger, cdsOnly, otherSite, vista }, rows);

			DuplicateHdrVistaFilter hdr = new DuplicateHdrVistaFilter();
			hdr.PropertiesToMatch = new[] { "Reactants" };
			rows = new ArrayList { vista, cds, cdsOnly };
			hdr.apply(rows);
			Assert.Equal(new ArrayList { cdsOnly, vista }, rows);
			// The kept VistA row is annotated with the protocol of the dropped duplicate.
			Assert.Equal("CDS", vista.Annotation);

			DuplicateVistaHdrFilter vistaHdr = new DuplicateVistaHdrFilter();
			vistaHdr.PropertiesToMatch = new[] { "Reactants" };
			// A fresh VistA row is used because the earlier one now carries an annotation.
			rows = new ArrayList { allergy("PENICILLIN", "VISTA", "ALBANY"), cds, allergy("ASPIRIN", "VISTA", "ALBANY") };
			vistaHdr.apply(rows);
			Assert.Equal(2, rows.Count);
			// This filter works the other way: the matching VistA row goes, and the CDS row and
			// the unmatched VistA row stay.
			Assert.Same(cds, rows[0]);
		}

		[Fact]
		public void NkaEntriesGoWhereTheSiteHasARealAllergy()
		{
			AllergyRpt nka = allergy("no known allergies", "VISTA", "ALBANY"), nkaElsewhere = allergy("NO KNOWN ALLERGIES", "VISTA", "TROY");
			IList rows = new ArrayList { nka, allergy("PENICILLIN", "VISTA", "ALBANY"), nkaElsewhere };
			InvalidNkaFilter filter = new InvalidNkaFilter();
			filter.NkaNames = "no known allergies,nka";
			// The ALBANY no-allergy row goes because that facility has a real allergy, while the
			// TROY one has none and stays. Names match regardless of case.
			filter.apply(rows);
			Assert.Equal(2, rows.Count);
			Assert.False(rows.Contains(nka));
			Assert.True(rows.Contains(nkaElsewhere));
		}

		[Fact]
		public void PropertyFiltersAndTransformsChangeMatchingRows()
		{
			AllergyRpt keep = allergy("PENICILLIN", "VISTA", "ALBANY"), drop = allergy("TEST PATIENT", "VISTA", "ALBANY");
			RemoveByAllPropsFilter remove = new RemoveByAllPropsFilter();
			// Values are regular expressions matched regardless of case, so "^test" matches "TEST
			// PATIENT". A row is removed only when every listed property matches, and null entries
			// are left in place.
			remove.PropertiesToMatch = new Hashtable { { "@Reactants", "^test" }, { "Protocol", "vista" } };
			IList rows = new ArrayList { keep, drop, null };
			remove.apply(rows);
			Assert.Equal(new ArrayList { keep, null }, rows);

			RemoveByAllPropsFilter2 remove2 = new RemoveByAllPropsFilter2();
			// Only rows of the named type are considered.
			remove2.TargetTypeName = typeof(AllergyRpt).AssemblyQualifiedName;
			remove2.PropsToMatch = new Hashtable { { "Facility", "albany" } };
			rows = new ArrayList { keep, allergy("LATEX", "CDS", "TROY") };
			remove2.apply(rows);
			// The ALBANY row matches "albany" regardless of case and is removed, leaving one row.
			Assert.Single(rows);

			TransformByAllPropMatch transform = new TransformByAllPropMatch();
			transform.PropertiesToMatch = new Hashtable { { "Protocol", "VISTA" } };
			ReplaceAllTransform replace = new ReplaceAllTransform();
			replace.SearchString = "PEN";
			replace.NewString = "pen";
			AugmentTransform augment = new AugmentTransform();
			augment.ResultPattern = "{0} (site)";
			// Each property gets its own transform: a substring replacement, a pattern that wraps
			// the old value as {0}, and a fixed new value.
			transform.PropertiesToChange = new Hashtable { { "Reactants", replace }, { "Facility", augment }, { "Type", new NewValueTransform("DRUG") } };
			AllergyRpt cds = allergy("PENICILLIN", "CDS", "ALBANY");
			transform.apply(new ArrayList { keep, cds });
			// Only rows matching Protocol VISTA change, so the CDS row keeps its reactants.
			Assert.Equal("penICILLIN", keep.Reactants);
			Assert.Equal("ALBANY (site)", keep.Facility);
			Assert.Equal("DRUG", keep.Type);
			Assert.Equal("PENICILLIN", cds.Reactants);
		}
	}
}
