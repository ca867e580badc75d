/*
 * Template attribute renderer that doubles single quotes in an item's text, so it's becomes it''s
 * inside a quoted SQL literal. Null renders as an empty string, and the format name is ignored.
 */
using System;
using Antlr.StringTemplate;
namespace veldania.med.garrolor.templates
{
    public class SqlStringRenderer : IAttributeRenderer
    {
        #region IAttributeRenderer Members

        public virtual string ToString(object item)
        {
            if (item == null)
            {
                return "";
            }
            return item.ToString().Replace("'", "''");
        }

        public virtual string ToString(object item, string formatName)
        {
            return this.ToString(item);
        }

        #endregion
    }
}
