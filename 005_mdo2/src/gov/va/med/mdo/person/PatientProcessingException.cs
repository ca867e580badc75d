using System;

namespace veldania.med.mdo.person
{
	/// <summary>
	/// A patient property that could not be loaded: the method, its parameters and the cause.
	/// </summary>
	[Serializable]
	public class PatientProcessingException : Exception
	{
		protected IPropertyParameters parameters;
		protected string methodName;

		public PatientProcessingException(IPropertyParameters parameters, Exception cause, string methodName)
			: base("processing of " + methodName + " failed" + (cause == null ? "" : ": " + cause.Message), cause)
		{
			this.parameters = parameters;
			this.methodName = methodName;
		}
	}
}
