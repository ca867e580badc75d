namespace veldania.med.mdo.dao
{
	/// <summary>
	/// Fills in the detail text of rows read earlier.
	/// </summary>
	public interface IPatientDetailDao
	{
		/// <summary>
		/// Each returns void, so detail reaches the caller only through the passed object.
		/// </summary>
		void setAllergyDetailText(IAllergyRpt allergy);
		void setConsultDetail(IConsultVA consult);
		void setOrderDetail(ICurrentOrder order);
		void setRxopDetailText(IRxop rxop);
	}
}
