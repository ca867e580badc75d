/*
 * Declares a text-based, comparable blood pressure field with read-only diastolic and systolic
 * integers.
 */
using System;
using veldania.med.mdo.text;

namespace veldania.med.mdo
{
	public interface IBloodPressure : ITextBasedField, IComparable
	{
		int Diastolic
		{
			get;
		}
		int Systolic
		{
			get;
		}
	}
}
