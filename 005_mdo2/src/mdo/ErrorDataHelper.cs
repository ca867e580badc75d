/*
 * Builds placeholder records that stand in for data a site failed to return, so a caller can still
 * hand back a normal record or one-item list, but marked as an error. Most builders start from
 * setErrorCondition or processRecord, which stamp site, facility and protocol on the row. They
 * then fill the remaining text fields with ERROR_FILL and the dates with the fixed value from
 * getErrorDate. The failure text is taken from the exception. Many builders first reduce it with
 * getRootException, others walk the InnerException chain inline, and a few use the exception as
 * passed.
 */
using System;
using System.Collections;
using veldania.med.mdo.dates;
using veldania.med.mdo.person;
using veldania.med.mdo.site;
using veldania.med.garrolor.util.collections;
using veldania.med.mdo.text;

namespace veldania.med.mdo
{
	/// <summary>
	/// Utility class to create error data to support side-to-side exceptions.
	/// </summary>
	public class ErrorDataHelper
	{
		/// <summary>
		/// Filler written into every text field that has no real value, so error rows still have
		/// non-null display values.
		/// </summary>
		public const string ERROR_FILL = "===";
		
		/// <summary>
		/// Base lab filler. It puts the caller's message in Description, because this is the one
		/// free-text field on the basic lab.
		/// </summary>
		public static void fillInBasicLab(AbstractBasicLab lab, ISite site, string message, string protocol)
		{
			setErrorCondition(lab, site, protocol);

			lab.AccessionNumber = ERROR_FILL;
			lab.CollectionDate = getErrorDate();
			lab.Description = message;
			lab.Exam = ERROR_FILL;
			lab.Specimen = ERROR_FILL;
		}

		/// <summary>
		/// Runs the basic lab fill first, then blanks the fields only a full lab report has.
		/// Cytology and surgical pathology errors are built through this method.
		/// </summary>
		protected static void fillInLab(AbstractLab lab, ISite site, string message, string protocol)
		{
			fillInBasicLab(lab, site, message, protocol);
			lab.ClinicalHx = ERROR_FILL;
			lab.Diagnosis = ERROR_FILL;
			lab.Miscellaneous = ERROR_FILL;
			lab.Pathologist = ERROR_FILL;
			lab.Releaser = ERROR_FILL;
			lab.ReportModified = ERROR_FILL;
			lab.SrReportModified = ERROR_FILL;
		}

		/// <summary>
		/// Reduces the exception to its innermost cause and formats it as "TypeName:Message". It
		/// expects a non-null exception, since GetType is called on the result directly.
		/// </summary>
		public static IAllergyRpt getAllergyError(ISite site, System.Exception ex, String protocol)
		{
			ex = getRootException(ex);

			return getAllergyError(site, ex.GetType().Name + ":" + ex.Message, protocol);
		}

		public static IAllergyRpt getAllergyError(ISite site, string msg, string protocol)
		{
			AllergyRpt alg = new AllergyRpt();
			setErrorCondition(alg, site, protocol);

			alg.Message = ERROR_FILL;
			alg.ObservationType = ERROR_FILL;
			alg.Reactants = ERROR_FILL;
			// The site name always leads the text. The detail is appended after a colon and
			// newline only when a message was given.
			String txt = "ERROR getting allergy from " + site.Name;
			if (msg != null)
				txt += ":\n" + msg;
			alg.Text = txt;
			alg.Type = ERROR_FILL;
			alg.Timestamp = getErrorDate();
			alg.Id = ERROR_FILL;

			return alg;
		}

		/// <summary>
		/// Unlike most builders here, this one does not unwrap the exception. The summary reports
		/// the outermost exception type and message.
		/// </summary>
		public static MedProcReport getMedProcError(ISite site, System.Exception ex, string protocol)
		{
			MedProcReport mpr = new MedProcReport();
			setErrorCondition(mpr, site, protocol);
			String msg = "ERROR getting med procedure from " + site.Name;
			if (ex != null)
			{
				msg += ":\n" + ex.GetType().Name;
				if (ex.Message != null)
					msg += ":" + ex.Message;
			}
			mpr.Summary = msg;
			mpr.Text = ERROR_FILL;
			mpr.Timestamp = getErrorDate();

			return mpr;
		}

		public static ChemHem getChemHemError(ISite site, System.Exception ex, string protocol)
		{
			ChemHem ch = new ChemHem();
			setErrorCondition(ch, site, protocol);
			// Unwrapping happens after setErrorCondition, so a null exception still yields a row.
			// The comment then only names the site.
			ex = getRootException(ex);
			String msg = "Error getting chem/hem data from " + site.Name;
			if (ex != null)
			{
				msg += ":\n" + ex.GetType().Name;
				if (ex.Message != null)
					msg += ":" + ex.Message;
			}
			ch.Comment = msg;
			ch.Flag = ERROR_FILL;
			ch.Name = ERROR_FILL;
			ch.RefRange = ERROR_FILL;
			ch.Result = ERROR_FILL;
			ch.Specimen = ERROR_FILL;
			ch.Timestamp = getErrorDate();
			ch.Units = ERROR_FILL;
			ch.ResultStatus = ERROR_FILL;
			ch.Panel = ERROR_FILL;
			ch.PanelDate = ERROR_FILL;
			ch.Location = ERROR_FILL;
			return ch;
		}

		public static DefaultClinicalData getClinicDataError(ISite site, string protocol)
		{
			// The record is built from an empty string and the ERROR literal, with no exception
			// detail. Only setErrorCondition's site and protocol fields are added.
			DefaultClinicalData ch = new DefaultClinicalData("", "ERROR");
			setErrorCondition(ch, site, protocol);
			return ch;
		}

		public static Consult getConsultError(ISite site, System.Exception ex, string protocol)
		{
			ex = getRootException(ex);

			Consult cons = new Consult();
			setErrorCondition(cons, site, protocol);
			// One date instance is created and reused for both the completion and request dates.
			IMdoDate errDate = getErrorDate();
			cons.CompletionDate = errDate;
			cons.ConsultService = ERROR_FILL;
			cons.Id = ERROR_FILL;
			cons.ProcedureType = ERROR_FILL;
			cons.RequestDate = errDate;
			cons.Status = ERROR_FILL;
			String txt = "There was an error retrieving the consult data: ";
			if (ex != null)
				txt += ex.GetType().Name + ":" + ex.Message;
			cons.Text = txt;

			return cons;
		}

		public static Cytology getCytologyError(ISite site, System.Exception ex, string protocol)
		{
			Cytology cyto = new Cytology();
			IMdoDate errDate = getErrorDate();
			String msg = "ERROR getting cytology data from " + site.Name;
			ex = getRootException(ex);
			if (ex != null)
				msg += ":\n" + ex.GetType().Name + ":" + ex.Message;
			// The same message is written twice: once into Description via fillInLab, and again as
			// the supplemental report.
			fillInLab(cyto, site, msg, protocol);
			cyto.ReportDate = errDate;
			cyto.SupplementalRpt = msg;

			return cyto;
		}

		/// <summary>
		/// Starts from the outermost exception and walks InnerException until none is left, then
		/// stores that innermost message. It throws if the exception is null. Site fields are not
		/// set, only the protocol and the error flag.
		/// </summary>
		public static IList getConsultVAErrorList(System.Exception ex, string protocol)
		{
			ConsultVA ch = new ConsultVA();
			ch.Protocol = protocol;
			ch.IsErrorEntry = true;
			ch.ConsultDate = getErrorDate();
			ch.ServiceStartTimeStamp = getErrorDate();
			ch.ServiceStopTimeStamp = getErrorDate();
			ch.CreationTimeStamp = getErrorDate();

			while (ex.InnerException != null)
				ex = ex.InnerException;

			ch.Text = ex.Message;

			return CollectionUtils.getListOfOneItem(ch);
		}

		public static IList getDischSumErrorList(System.Exception ex, string protocol)
		{
			DischSum ds = new DischSum();
			ds.Protocol = protocol;
			ds.IsErrorEntry = true;
			ds.AdmitTimestamp = getErrorDate();
			ds.DischargeTimestamp = getErrorDate();
			ds.ServiceStartTimeStamp = getErrorDate();
			ds.ServiceStopTimeStamp = getErrorDate();
			ds.CreationTimeStamp = getErrorDate();

			while (ex.InnerException != null)
				ex = ex.InnerException;

			ds.Text = ex.Message;

			return CollectionUtils.getListOfOneItem(ds);
		}

		/// <summary>
		/// Uses the top-level exception message without unwrapping, and returns it in a one-item
		/// list.
		/// </summary>
		public static IList getProgressNoteErrorList(System.Exception ex, string protocol)
		{
			ProgressNote pn = new ProgressNote();
			pn.Annotation = ERROR_FILL;
			pn.IsErrorEntry = true;
			pn.ImageCount = 0;
			pn.Location = ERROR_FILL;
			pn.OriginalReportID = ERROR_FILL;
			pn.Protocol = protocol;
			pn.Text = ex.Message;
			pn.Timestamp = getErrorDate();
			pn.Title = ERROR_FILL;
			pn.TreePath = ERROR_FILL;
            pn.Url = null;
			return CollectionUtils.getListOfOneItem(pn);
		}

		/// <summary>
		/// Puts the innermost exception message in Description, the field this lab type shows as
		/// free text.
		/// </summary>
		public static IList getSurgicalPathologyErrorList(System.Exception ex, string protocol)
		{
			SurgicalPathology sp = new SurgicalPathology();
			sp.Protocol = protocol;
			sp.IsErrorEntry = true;
			sp.Annotation = ERROR_FILL;
			sp.IsErrorEntry = true;
			sp.ServiceStartTimeStamp = getErrorDate();
			sp.ServiceStopTimeStamp = getErrorDate();
			sp.CreationTimeStamp = getErrorDate();
			sp.CollectionDate = getErrorDate();

			while (ex.InnerException != null)
				ex = ex.InnerException;

			sp.Description = ex.Message;

			return CollectionUtils.getListOfOneItem(sp);
		}

		/// <summary>
		/// The innermost exception message goes into Report, which is where radiology text is read
		/// from.
		/// </summary>
		public static IList getRadiologyReportsErrorList(System.Exception ex, string protocol)
		{
			RadiologyReport rr = new RadiologyReport();
			rr.Protocol = protocol;
			rr.IsErrorEntry = true;
			rr.Annotation = ERROR_FILL;
			rr.IsErrorEntry = true;
			rr.ServiceStartTimeStamp = getErrorDate();
			rr.ServiceStopTimeStamp = getErrorDate();
			rr.CreationTimeStamp = getErrorDate();
			rr.CreationTimeStamp = getErrorDate();

			while (ex.InnerException != null)
				ex = ex.InnerException;

			rr.Report = ex.Message;

			return CollectionUtils.getListOfOneItem(rr);
		}

		/// <summary>
		/// The innermost exception message is stored as the procedure text.
		/// </summary>
		public static IList getSurgeryReportsErrorList(System.Exception ex, string protocol)
		{
			SurgeryReport sr = new SurgeryReport();
			sr.Protocol = protocol;
			sr.IsErrorEntry = true;
			sr.Annotation = ERROR_FILL;
			sr.IsErrorEntry = true;
			sr.ServiceStartTimeStamp = getErrorDate();
			sr.ServiceStopTimeStamp = getErrorDate();
			sr.CreationTimeStamp = getErrorDate();
			sr.CreationTimeStamp = getErrorDate();

			while (ex.InnerException != null)
				ex = ex.InnerException;

			sr.Procedure = ex.Message;

			return CollectionUtils.getListOfOneItem(sr);
		}

		public static DischSum getDischSumError(ISite site, System.Exception ex, string protocol)
		{
			ex = getRootException(ex);

			DischSum ds = new DischSum();
			setErrorCondition(ds, site, protocol);
			IMdoDate errDate = getErrorDate();
			ds.AdmitTimestamp = errDate;
			ds.ApprovedBy = ERROR_FILL;
			ds.Author = ERROR_FILL;
			ds.DischargeTimestamp = errDate;
			ds.Status = ERROR_FILL;

			String msg = "ERROR getting discharge summary from " + site.Name;
			if (ex != null)
				msg += ":\n" + ex.GetType().Name + ":" + ex.Message;
			ds.Text = msg;
			
			return ds;
		}

		/// <summary>
		/// Each call returns a new MdoDate parsed from the same fixed string. All error dates
		/// therefore compare equal in value, but they are distinct instances unless a caller reuses
		/// one.
		/// </summary>
		protected static MdoDate getErrorDate()
		{
			return new MdoDate("99999999.999999");
		}

		/// <summary>
		/// The short message becomes the observation's value, typed by valueType. The long message
		/// goes into Standardized only when it is non-null.
		/// </summary>
		protected static Observation getErrorObservation(String shortMessage, String longMessage, String typeName,
			String valueType)
		{
			Observation obs = new Observation();
			obs.TypeTitle = typeName;
			if (longMessage != null)
				obs.Standardized = longMessage;
			ObValue value = new ObValue(valueType, shortMessage);
			obs.ObservationValue = value;
			obs.IsErrorEntry = true;
			return obs;
		}

		/// <summary>
		/// The caller supplies the History instance, so any subtype such as a family history can be
		/// marked. Facility is set from SiteHelper rather than site.Name, and Text is replaced only
		/// when an exception is given.
		/// </summary>
		public static IList getHistoryErrorList(History hist, ISite site, System.Exception ex, string protocol)
		{
			setupHistoryError(hist);
			processRecord(hist, site, protocol);
			if (ex != null)
				hist.Text = ex.Message;

			return CollectionUtils.getListOfOneItem(hist);
		}

		public static LabOrder getLabOrderError(ISite site, System.Exception ex, string protocol)
		{
			ex = getRootException(ex);

			LabOrder order = new LabOrder();
			setErrorCondition(order, site, protocol);
			order.AccessionNumber = ERROR_FILL;
			IMdoDate errDate = getErrorDate();
			// All three order dates share one error date instance.
			order.AvailableDate = errDate;
			order.CollectionDate = errDate;
			order.OrderedDate = errDate;
			order.Provider = ERROR_FILL;
			order.Specimen = ERROR_FILL;
			order.Status = ERROR_FILL;
			order.Urgency = ERROR_FILL;
			String msg = "ERROR getting lab order from " + site.Name;
			if (ex != null)
				msg += ":\n" + ex.GetType().Name + ":" + ex.Message;
			// The failure text is carried in TestName, since that is the field shown for an order.
			order.TestName = msg;
			return order;
		}

		public static Microbiology getMicroError(ISite site, System.Exception ex, string protocol)
		{
			Microbiology micro = new Microbiology();
			setErrorCondition(micro, site, protocol);
			micro.AccessionNumber = ERROR_FILL;
			micro.Name = ERROR_FILL;
			micro.Sample = ERROR_FILL;
			micro.Specimen = ERROR_FILL;
			String msg = "ERROR getting data from " + site.Name;
			ex = getRootException(ex);
			if (ex != null)
				msg += ":\n" + ex.GetType().Name + ":" + ex.Message;
			micro.Text = msg;
			micro.Timestamp = getErrorDate();
			return micro;
		}

		/// <summary>
		/// Facility comes from SiteHelper.GetSiteNameMF, and the text is the innermost exception
		/// message. Both site and error must be non-null.
		/// </summary>
		public static IList getNhinErrorList(ISite site, System.Exception error, string protocol)
		{
			Report report = new Report();
			report.Annotation = ERROR_FILL;
			report.IsErrorEntry = true;
			report.ImageCount = 0;
			report.Location = ERROR_FILL;
			report.OriginalReportID = ERROR_FILL;
			report.Protocol = protocol;
			report.Timestamp = getErrorDate();
			report.Title = ERROR_FILL;
			report.TreePath = ERROR_FILL;
            report.Url = null;
            report.SiteId = site.Id;
            report.Facility = SiteHelper.GetSiteNameMF(site);

			while (error.InnerException != null)
				error = error.InnerException;

			report.Text = error.Message;

			return CollectionUtils.getListOfOneItem(report);
		}

		/// <summary>
		/// Every field is filler or the error date. The exception is not read, so no failure text
		/// reaches the record.
		/// </summary>
		public static IList getOtherMedicationErrorList(System.Exception ex, string protocol, ISite site)
		{
			OtherMedication otherMed = new OtherMedication();
			otherMed.Annotation = ERROR_FILL;
			IMdoDate mdoDate = getErrorDate();
			otherMed.DcedDate = mdoDate;
			otherMed.DocumentedBy = ERROR_FILL;
			otherMed.DocumentedDate = mdoDate;
			otherMed.DoseRouteSchedule = ERROR_FILL;
			otherMed.IsErrorEntry = true;
			otherMed.Name = ERROR_FILL;
			otherMed.Protocol = protocol;
            otherMed.SiteId = site.Id;
			otherMed.StartDate = mdoDate;
			otherMed.Status = ERROR_FILL;
			return CollectionUtils.getListOfOneItem(otherMed);
		}

		/// <summary>
		/// The top-level exception message goes into both narratives, and the exception must be
		/// non-null. Facility and SiteId come from the site.
		/// </summary>
		public static PatientProblem getProblem(ISite site, System.Exception ex, string protocol)
		{
			IMdoDate mdoDate = getErrorDate();
			PatientProblem problem = new PatientProblem();
			problem.IsErrorEntry = true;
			problem.Exposures = ERROR_FILL;
			problem.Facility = SiteHelper.GetSiteNameMF(site);
			problem.ModifiedDate = mdoDate;
			problem.NoteNarrative = ex.Message;
			problem.OnsetDate = mdoDate;
			problem.Protocol = protocol;
			problem.Provider = ERROR_FILL;
			problem.ProviderNarrative = ex.Message;
            problem.SiteId = site.Id;
            problem.Status = ERROR_FILL;
			return problem;
		}

		public static IList getProgressNoteError(System.Exception ex, string protocol)
		{
			Report report = new Report();
			report.Annotation = ERROR_FILL;
			report.IsErrorEntry = true;
			report.ImageCount = 0;
			report.Location = ERROR_FILL;
			report.OriginalReportID = ERROR_FILL;
			report.Protocol = protocol;
			report.Text = ex.Message;
			report.Timestamp = getErrorDate();
			report.Title = ERROR_FILL;
			report.TreePath = ERROR_FILL;
            report.Url = null;
			return CollectionUtils.getListOfOneItem(report);
		}

		public static IList getQuestionnaireErrorList(ISite site, System.Exception ex, string protocol)
		{
			Questionnaire q = new Questionnaire();
            q.DateEntered = getErrorDate();
			q.IsErrorEntry = true;
			if (ex != null)
				q.Text = ex.Message;
			// Title is the literal ERROR rather than the filler. processRecord runs last, after
			// the error flag is already set, because it does not set that flag itself.
			q.Title = "ERROR";
			processRecord(q, site, protocol);
			return CollectionUtils.getListOfOneItem(q);
		}

		public static RadiologyReport getRadReportError(ISite site, System.Exception ex, string protocol)
		{
			ex = getRootException(ex);

			RadiologyReport rr = new RadiologyReport();
			setErrorCondition(rr, site, protocol);
			rr.ClinicalHx = ERROR_FILL;
			rr.CptCode = ERROR_FILL;
			rr.Impression = ERROR_FILL;
			rr.ProcedureName = ERROR_FILL;
			rr.Status = ERROR_FILL;
			rr.Timestamp = getErrorDate();
			String msg = "ERROR getting radiology report from " + site.Name;
			if (ex != null)
				msg += ":\n" + ex.GetType().Name + ":" + ex.Message;
			rr.Report = msg;
			return rr;
		}

		public static Report getReportError(ISite site, System.Exception ex, string protocol)
		{
			ex = getRootException(ex);

			Report report = new Report();
			setErrorCondition(report, site, protocol);
			// Author, report type and tree path get filler, an empty type and an empty string, so
			// consumers that read them don't meet null.
			report.Author = new Author(ERROR_FILL, ERROR_FILL, ERROR_FILL);
			report.Id = ERROR_FILL;
			report.ImageCount = 0;
			report.Location = ERROR_FILL;
			report.OriginalReportID = ERROR_FILL;
			report.ReportType = new PlainReportType();
			String msg = "error: ";
			if (ex != null)
				msg += ex.GetType().Name + ":" + ex.Message;
			report.Text = msg;
			report.Timestamp = getErrorDate();
			report.Title = ERROR_FILL;
            report.TreePath = "";
			return report;
		}

		/// <summary>
		/// Returns a plain string, not a record. The type is appended by its string form, which is
		/// the namespace-qualified name; other builders use Name instead. A null exception leaves
		/// only the site and protocol part.
		/// </summary>
		public static String getReportText(ISite site, System.Exception ex, String protocol)
		{
			ex = getRootException(ex);
			String txt = "Error retrieving report text from " + site.Name + "(" + protocol + ")";
            if (ex != null)
                txt += ": " + ex.GetType() + ":" + ex.Message;
			return txt;
		}

		/// <summary>
		/// Walks the InnerException chain and returns the last non-null link. For example, a
		/// wrapper around an IOException returns the IOException, and a null argument returns null.
		/// </summary>
		protected static System.Exception getRootException(System.Exception ex)
		{
			System.Exception root = ex;
			while (ex != null)
			{
				root = ex;
				ex = ex.InnerException;
			}
			return root;
		}

		/// <summary>
		/// Start and stop share one date instance. The exception argument is not read.
		/// </summary>
		public static IList getRxIvErrorList(System.Exception ex, string protocol, ISite site)
		{
			RxIV rxiv = new RxIV();
			rxiv.Additives = ERROR_FILL;
			rxiv.Annotation = ERROR_FILL;
			rxiv.IsErrorEntry = true;
			rxiv.Protocol = protocol;
			rxiv.Rate = ERROR_FILL;
			rxiv.Schedule = ERROR_FILL;
            rxiv.SiteId = site.Id;
			rxiv.Solutions = ERROR_FILL;
			rxiv.StartDate = getErrorDate();
			rxiv.StopDate = rxiv.StartDate;
            
			return CollectionUtils.getListOfOneItem(rxiv);
		}

		/// <summary>
		/// Chooses the two texts, then delegates. With no exception they are "===" and "Error
		/// getting data". Otherwise they are the root exception's type name and its message.
		/// </summary>
		public static Rxop getRxopError(ISite site, System.Exception ex, string protocol)
		{
			ex = getRootException(ex);
			String message = null;
			String longMessage = null;
			if (ex == null)
			{
				message = ERROR_FILL;
				longMessage = "Error getting data";
			}
			else
			{
				message = ex.GetType().Name;
				longMessage = ex.Message;
			}

			return getRxopError(site, message, longMessage, protocol);
		}

		public static Rxop getRxopError(ISite site, String message, String longMessage, string protocol)
		{
			Rxop rx = new Rxop();
			setErrorCondition(rx, site, protocol);
			IMdoDate errDate = getErrorDate();
			rx.Cost = new DoubleText(ERROR_FILL);
			rx.ExpireOrCancelDate = errDate;
			rx.Id = ERROR_FILL;
			rx.IssueDate = errDate;
			rx.LastFillDate = errDate;
			// The short message is shown as the drug name, and the long one is wrapped as the
			// prescription number text.
			rx.Name = message;
			rx.Provider = ERROR_FILL;
			rx.Qty = ERROR_FILL;
			rx.Rem = ERROR_FILL;
			rx.RxNum = new RxNumberText(longMessage);
			rx.Sig = ERROR_FILL;
			rx.Status = ERROR_FILL;
			rx.PharmID = ERROR_FILL;
			rx.OrderNum = ERROR_FILL;
			rx.Text = ERROR_FILL;
			return rx;
		}

		public static SurgicalPathology getSurgPathError(ISite site, System.Exception ex, string protocol)
		{
			SurgicalPathology sp;
			ex = getRootException(ex);
			String msg = "ERROR getting surgical pathology from " + site.Name;
			if (ex != null)
				msg += ":\n" + ex.GetType().Name + ":" + ex.Message;
			sp = new SurgicalPathology();
			fillInLab(sp, site, msg, protocol);
			sp.SupplementaryReport = msg;
			return sp;
		}

		/// <summary>
		/// Only a site and message are passed to TextRecord. No protocol or error flag is set here.
		/// </summary>
		public static TextRecord getTextError(ISite site, System.Exception ex, string protocol)
		{
			ex = getRootException(ex);
			String msg = "ERROR getting report text data from " + site.Name;
			if (ex != null)
				msg += ":\n" + ex.GetType().Name + ":" + ex.Message;
			return new TextRecord(site, msg);
		}
		
		/// <summary>
		/// Null rows are skipped. Facility uses SiteHelper's name form, and the error flag is left
		/// for the caller to set.
		/// </summary>
		protected static void processRecord(IMdoRow row, ISite site, string protocol)
		{
			if (row != null)
			{
                row.SiteId = site.Id;
				row.Facility = SiteHelper.GetSiteNameMF(site);
                row.Protocol = protocol;
			}
		}
		
		/// <summary>
		/// Marks the row as an error and sets RowId to -1. Facility here is the plain site.Name,
		/// unlike processRecord. Unlike processRecord, it does not check the row for null.
		/// </summary>
		public static void setErrorCondition(IMdoRow row, ISite site, string protocol)
		{
			row.IsErrorEntry = true;
            row.Facility = site.Name;
            row.Protocol = protocol;
            row.RowId = -1;
            row.SiteId = site.Id;
		}

		/// <summary>
		/// Builds a single observation typed as a temperature with a double value. Qualifiers hold
		/// the innermost exception's type name and message. Methods is set only when data is
		/// non-null.
		/// </summary>
		public static IList getVitalsErrorObservation(System.Exception ex, ISite site, string message, string errValue, string data)
		{
			IList observations = new ArrayList();
			IObservation obs = getErrorObservation(errValue, message, "temperature", "double");
			obs.SiteId = site.Id;
			while (ex.InnerException != null)
				ex = ex.InnerException;
			obs.Qualifiers = new String[] { ex.GetType().Name, ex.Message };
			if (data != null)
				obs.Methods = new String[] { data };
			observations.Add(obs);
			return observations;
		}

		/// <summary>
		/// Onset and entered dates share one error date instance, and the row is flagged as an
		/// error.
		/// </summary>
		protected static void setupHistoryError(History hist)
		{
			IMdoDate errDate = getErrorDate();
			hist.DateEntered = errDate;
			hist.IsErrorEntry = true;
			hist.OnsetDate = errDate;
		}
	}
}
