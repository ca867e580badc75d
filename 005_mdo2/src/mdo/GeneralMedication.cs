namespace veldania.med.mdo
{
	using System;
	using veldania.med.mdo.dates;

	/// <summary> </summary>
	public class GeneralMedication : AbstractMedication, IDetailCheckable, IDetailErrorAware
	{
		protected IMdoDate _stopDate;

		protected IMdoDate _startDate;

		protected string _inOut;

		protected string _medType;

		protected string _ptInstructions;

		protected string _text;

		/// <summary>
		/// False until a detail lookup is marked as failed.
		/// </summary>
		protected bool _detailErrored = false;

		/// <summary> What is this?</summary>
		/// <returns> IMdoDate
		/// </returns>
		public virtual IMdoDate StopDate
		{
			get
			{
				return _stopDate;
			}
			set
			{
				_stopDate = value;
			}
		}

		/// <summary> What is this?</summary>
		/// <returns> IMdoDate
		/// </returns>
		public virtual IMdoDate StartDate
		{
			get
			{
				return _startDate;
			}
			set
			{
				_startDate = value;
			}
		}

		/// <summary> What is this?  Inpatient/Outpatient</summary>
		/// <returns> String
		/// </returns>
		public virtual string InOut
		{
			get
			{
				return _inOut;
			}
			set
			{
				_inOut = value;
			}
		}

		/// <summary> What is this?  Prescription 'Not Prescription'?</summary>
		/// <returns> String
		/// </returns>
		public virtual string MedicationType
		{
			get
			{
				return _medType;
			}
			set
			{
				_medType = value;
			}
		}

		/// <summary> What is this?  NOW/ONE TIME/etc.</summary>
		/// <returns> String
		/// </returns>
		public virtual string PatientInstructions
		{
			get
			{
				return _ptInstructions;
			}
			set
			{
				_ptInstructions = value;
			}
		}

		/// <summary> What is this?</summary>
		/// <returns> String
		/// </returns>
		public virtual string Text
		{
			get
			{
				return _text;
			}
			set
			{
				_text = value;

				// Null is stored as an empty string, so once Text has been assigned it is never
				// null again.
				if (_text == null)
				{
					_text = "";
				}
			}
		}

		public virtual bool IsDetailErroredOut
		{
			get
			{
				return _detailErrored;
			}
			set
			{
				this._detailErrored = value;
			}
		}


		public virtual bool IsCheckedForDetail
		{
			get
			{
				// Derived, not stored: this is true once Text has been assigned at all, even with
				// null, because the Text setter replaces null with "". Assignments to this
				// property are ignored.
				return !(_text == null);
			}

			set
			{
			}

		}
	}
}
