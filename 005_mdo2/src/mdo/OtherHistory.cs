/*
 * Adds an Encounter string to SocialHistory's finding fields and stores it unchanged in a
 * protected field.
 */
namespace veldania.med.mdo
{
    public class OtherHistory:SocialHistory, IOtherHistory
    {
        protected string encounter;

        public virtual string Encounter
        {
            get
            {
                return encounter;
            }
            set
            {
                encounter = value;
            }
        }
    }
}
