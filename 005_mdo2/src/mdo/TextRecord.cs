using System;
using veldania.med.mdo.site;
using veldania.med.mdo.text;
using veldania.med.mdo.dao;

namespace veldania.med.mdo
{
	[Serializable]
	public class TextRecord : ITextRecord
	{
		public TextRecord()
		{
		}
		
		public TextRecord(IFacility site, string text)
		{
			this.site = site;
			this.text = text;
		}

		public virtual string Text
		{
			get
			{
				if (this.text == null)
				{
					return "";
				}
			
				return this.text;
			}
			
			set
			{
				this.text = value;
			}
			
		}
		
		public IFacility Facility
		{
			
			get
			{
				return this.site;
			}
			
			set
			{
				this.site = value;
			}
			
		}
		protected IFacility site;
		/// <summary> note that this can be huge - holding M strings and the like in here.
		/// 
		/// </summary>
		/// <returns> this will be the field whose value we wish to display to the user.
		/// The value's meaning would be dependent on the specific query context in which
		/// it is returned.
		/// </returns>
		protected System.String text;
	}
}
