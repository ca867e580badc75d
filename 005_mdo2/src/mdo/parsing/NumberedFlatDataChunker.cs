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
		/// <summary>
		/// Setting this pushes the separator into every line chunker, so it may be set before or
		/// after LineChunkers.
		/// </summary>
		public System.String LineNumberSeparator
		{
			set
			{
				this._lineNumberSeparator = value;
				maybeInitChunkers();
			}
			
		}
		/// <summary>
		/// Like LineNumberSeparator, this calls maybeInitChunkers, which acts only once both values
		/// are set.
		/// </summary>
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
		
		/// <summary>
		/// Maps a chunker's cell to its index in the record. E.g. sizes 1,3,1: chunker index 1,
		/// cell 1 gives 1 + 1 = 2.
		/// </summary>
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
			// A chunker index past the end falls back to cell 0.
			return 0;
		}
		
		/// <summary> Cuts numbered lines into records: a line numbered 1 starts a record, and line N fills the
		/// cells of the N-th line chunker. A repeated line of a multiline chunker is appended on a new line;
		/// lines before the first record or numbered out of range are skipped.</summary>
		/// <returns> the records, or null when there is none</returns>
		public virtual System.String[][] chunkify(System.String rawData)
		{
			if (rawData == null || _lineChunkers == null)
			{
				return null;
			}
			System.Collections.ArrayList records = new System.Collections.ArrayList();
			System.String[] record = null;
			bool[] seen = null;
			// Splitting on '\n' and trimming '\r' accepts both LF and CRLF line ends.
			foreach (System.String rawLine in rawData.Split(CRLF))
			{
				System.String line = rawLine.TrimEnd('\r');
				int sepIdx = line.IndexOf(_lineNumberSeparator);
				int lineNum;
				// sepIdx < 1 also skips lines with nothing before the separator.
				if (sepIdx < 1 || !System.Int32.TryParse(line.Substring(0, sepIdx).Trim(), out lineNum)
					|| lineNum < 1 || lineNum > _lineChunkers.Length)
				{
					continue;
				}
				if (lineNum == 1)
				{
					record = new System.String[recSize];
					seen = new bool[_lineChunkers.Length];
					records.Add(record);
				}
				if (record == null)
				{
					continue;
				}
				// A repeated line of a chunker that is not multiline overwrites its cells.
				bool append = seen[lineNum - 1] && _lineChunkers[lineNum - 1].IsMultiline;
				System.String[] chunks = _lineChunkers[lineNum - 1].getChunks(line);
				for (int j = 0; j < chunks.Length; j++)
				{
					int pos = calcPosition(lineNum - 1, j);
					record[pos] = append ? record[pos] + CRLF + chunks[j] : chunks[j];
				}
				seen[lineNum - 1] = true;
			}
			if (records.Count < 1)
			{
				return null;
			}
			return (System.String[][]) records.ToArray(typeof(System.String[]));
		}
		
		protected void  maybeInitChunkers()
		{
			// Every chunker must implement INumberedLineChunker, or the cast throws
			// InvalidCastException.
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
