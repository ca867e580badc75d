using System;
using veldania.med.garrolor.text;

/// <summary>	
/// NumberedSingleItemChunker is for a data file that is divided into line
/// numbers.
/// </summary>
namespace veldania.med.mdo.parsing
{
	
	
	/// <summary>
	/// Strips a leading line number and returns the rest, or one piece of it, as a single chunk.
	/// </summary>
	public class NumberedSingleItemChunker:AbstractSingleItemChunker, INumberedLineChunker
	{
		virtual public System.String LineNumberSeparator
		{
			get
			{
				return lineNumberSeparator;
			}
			
			set
			{
				lineNumberSeparator = value;
			}
			
		}
		virtual public int PieceOfItem
		{
			get
			{
				return pieceOfItem;
			}
			
			set
			{
				pieceOfItem = value;
			}
			
		}
		virtual public System.String PieceSeparator
		{
			get
			{
				return pSep;
			}
			
			set
			{
				pSep = value;
			}
			
		}
		protected System.String lineNumberSeparator;
		protected int pieceOfItem = 0;
		protected System.String pSep = null;
		
		/// <summary>	
		/// takes a string form line number and data and returns an string[]
		/// </summary>
		public override System.String[] getChunks(System.String data)
		{
			// Keeps the text after the first lineNumberSeparator, e.g. "12^abc" with "^" gives
			// "abc".
			System.String s = data.Substring(data.IndexOf((System.String) lineNumberSeparator) + lineNumberSeparator.Length);
			// Without a piece number of at least 1 and a piece separator, the whole remainder is
			// returned. The result always has exactly one element.
			if (pieceOfItem < 1 || pSep == null)
			{
				System.String[] retS = new System.String[1];
				retS[0] = s;
				return retS;
			}
			else
			{
				System.String[] retS = new System.String[1];
				retS[0] = StringUtils.piece(s, pSep, pieceOfItem);
				return retS;
			}
		}
	}
}
