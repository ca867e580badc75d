namespace veldania.med.mdo.dao.cds.vhim21 {
	/**
	 * Applies an evaluator's business logic to what it reads.
	 */
	public interface IEvaluatorAware {
		/// <summary>
		/// Both readable and settable, so the evaluator can be supplied after construction.
		/// </summary>
		IEvaluator Evaluator { get; set; }
	}
}
