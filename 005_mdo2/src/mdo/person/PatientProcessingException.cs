using System;

namespace veldania.med.mdo.person
{
	/// <summary>
	/// A patient property that could not be loaded: the method and the cause.
	/// </summary>
	[Serializable]
	public class PatientProcessingException : Exception
	{
		/// <summary>
		/// The message names the method and, when a cause is given, appends the cause's message.
		/// </summary>
		public PatientProcessingException(IPropertyParameters parameters, Exception cause, string methodName)
			: base("processing of " + methodName + " failed" + (cause == null ? "" : ": " + cause.Message), cause)
		{
		}
	}
}
