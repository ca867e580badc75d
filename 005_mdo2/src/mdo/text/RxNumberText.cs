namespace veldania.med.mdo.text
{
    /// <summary>
    /// A prescription number; any text is valid.
    /// </summary>
    public class RxNumberText : AbstractTextField
    {
        public RxNumberText(string text)
        {
            // Stored as given, with no trimming or parsing. Null is kept.
            _text = text;
        }
    }
}
