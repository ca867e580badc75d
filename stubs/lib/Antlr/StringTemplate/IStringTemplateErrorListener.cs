// Replacement for StringTemplate 3's Antlr.StringTemplate.IStringTemplateErrorListener (not served here).
using System;

namespace Antlr.StringTemplate
{
	public interface IStringTemplateErrorListener
	{
		void Error(string msg, Exception e);
		void Warning(string msg);
	}
}
