namespace veldania.med.mdo.dao.cds.vhim21 {
	/**
	 * Applies business logic to a VHIM message, giving the changed message.
	 */
	public interface IEvaluator {
		/// <summary>
		/// Takes and returns whole VHIM XML text, not a parsed document.
		/// </summary>
		string applyBusinessLogic ( string vhimXml );
	}
}
