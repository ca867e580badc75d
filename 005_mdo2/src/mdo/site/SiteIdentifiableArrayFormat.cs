/*
 * Converts between an array of site identifiers and delimited text. Records are joined by
 * RecordSeparator, and within each record the site id and the id are joined by ItemSeparator.
 */
using System.Text;
using veldania.med.garrolor.text;
using veldania.med.garrolor.util;

namespace veldania.med.mdo.site
{
    public class SiteIdentifiableArrayFormat : IFormat
    {
        public SiteIdentifiableArrayFormat()
        {
        }

        public virtual string ItemSeparator
        {
            get { return _itemSeparator; }
            set { _itemSeparator = value; }
        }

        public virtual string RecordSeparator
        {
            get { return _recordSeparator; }
            set { _recordSeparator = value; }
        }

        public virtual object parse(string data)
        {
            // Null or empty text parses to null, not to an empty array.
            if (data == null || data.Length < 1)
            {
                return null;
            }
            ISiteIdentifiable[] recs = null;
            string[] dataRecs = StringUtils.split(data, RecordSeparator);
            if (dataRecs != null && dataRecs.Length > 0)
            {
                recs = new ISiteIdentifiable[dataRecs.Length];
                for (int idx = 0; idx < dataRecs.Length; ++idx)
                {
                    // With the default separators, 12-345_67-890 yields two records: site 12 with
                    // id 345, and site 67 with id 890. Any parts past the second in a record are
                    // ignored.
                    string[] item = StringUtils.split(dataRecs[idx], ItemSeparator);

                    //item[0] is the client/host/site "number"
                    //item[1] is the patient/patient-site identifier
                    recs[idx] = new SiteIdentifiable(item[0], item[1]);
                }
            }
            return recs;
        }

        public virtual string formatText(object anObject)
        {
            if (anObject == null)
            {
                return "";
            }
            ISiteIdentifiable[] recs = (ISiteIdentifiable[])anObject;
            // An empty array formats as empty text, which parse turns back into null.
            if (recs.Length < 1)
            {
                return "";
            }

            StringBuilder buff = new StringBuilder();
            foreach (ISiteIdentifiable item in recs)
            {
                // The record separator goes only between records, never before the first one.
                if (buff.Length > 0)
                {
                    buff.Append(RecordSeparator);
                }
                buff.Append(item.SiteId);
                buff.Append(ItemSeparator);
                buff.Append(item.Id);
            }
            return buff.ToString();
        }

        /// <summary>
        /// The defaults put '-' between site id and id, and '_' between records.
        /// </summary>
        protected string _itemSeparator = "-";
        protected string _recordSeparator = "_";
    }
}
