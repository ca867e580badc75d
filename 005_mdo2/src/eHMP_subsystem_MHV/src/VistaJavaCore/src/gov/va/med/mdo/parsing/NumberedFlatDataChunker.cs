using System;
using veldania.med.garrolor.text;

/// <summary>	
/// Given an IParser, breaks the text down into lines and lets the IParser parse against
/// the lines.  This just does simple text in what seems like the eldest programming style--no big deal.
///   
/// NumberedFlatDataChunker is typically used for files written out with a line 
/// number and '=' sign, then the rest of the line.
/// </summary>
namespace veldania.med.mdo.parsing
{
	
	
	/// <seealso cref="AbstractFlatDataChunker">
	/// </seealso>
	/// <seealso cref="ILineChunker">
	/// </seealso>
	/// <seealso cref="NumberedSingleItemChunker">
	/// </seealso>
	public class NumberedFlatDataChunker:AbstractFlatDataChunker, IDataChunker
	{
		public System.String LineNumberSeparator
		{
			set
			{
				this._lineNumberSeparator = value;
				maybeInitChunkers();
			}
			
		}
		public override ILineChunker[] LineChunkers
		{
			set
			{
				base.LineChunkers = value;
				maybeInitChunkers();
			}
			
		}
		protected const char CRLF = '\n';
		protected System.String _lineNumberSeparator;

		public NumberedFlatDataChunker()
		{
		}

		public NumberedFlatDataChunker(ILineChunker[] lineChunkers, System.String lineNumberSeparator)
		{
			LineChunkers = lineChunkers;
			LineNumberSeparator = lineNumberSeparator;
		}
		
		protected int calcPosition(int lineChunkNum, int posChunkNum)
		{
			int posRet = 0;
			
			for (int i = 0; i < _lineChunkers.Length; i++)
			{
				if (i == lineChunkNum)
				{
					return posRet + posChunkNum;
				}
				posRet = posRet + _lineChunkers[i].ExpectedSize;
			}
			return 0;
		}
		
		protected void  maybeInitChunkers()
		{
			if (_lineChunkers == null || _lineNumberSeparator == null)
			{
				return ;
			}
			for (int i = 0; i < _lineChunkers.Length; i++)
			{
				((INumberedLineChunker) _lineChunkers[i]).LineNumberSeparator = _lineNumberSeparator;
			}
		}
	}
}
