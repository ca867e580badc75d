namespace veldania.med.mdo
{
	/// <summary>
	/// A questionnaire (form) a patient filled in: its title and text.
	/// </summary>
	public class Questionnaire : EnteredDatedRow, IQuestionnaire
	{
		/// <summary>
		/// Text and title are plain settable fields; the rest of the row comes from
		/// EnteredDatedRow.
		/// </summary>
		protected string text;
		protected string title;

		public virtual string Text {
			get { return text; }
			set { text = value; }
		}
		public virtual string Title {
			get { return title; }
			set { title = value; }
		}
	}
}
