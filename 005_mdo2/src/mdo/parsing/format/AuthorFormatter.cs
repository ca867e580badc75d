using System;
using veldania.med.garrolor.util;
using veldania.med.garrolor.text;
using veldania.med.mdo.person;

namespace veldania.med.mdo.parsing.format
{
    public class AuthorFormatter : IFormat
    {
        public AuthorFormatter()
        {
        }

        /// <summary>
        /// A null item or null Name gives "". An item that is not an IAuthor throws on the cast.
        /// </summary>
        public string formatText(object item)
        {
            if(item == null)
            {
                return "";
            }
            IAuthor obj = (IAuthor)item;
            if(obj.Name != null)
            {
                return obj.Name;
            }
            return "";
        }


        /// <summary>
        /// Text containing ';' is read as id;signature;name, so "A;B;C" sets Id "A", Signature "B"
        /// and Name "C". Missing trailing parts stay unset. Text without ';' becomes the Name,
        /// trimmed. Null returns null.
        /// </summary>
        public object parse(string data)
        {
            if(data == null)
            {
                return null;
            }

            Author item = new Author();
            String trimmed = data.Trim();

            //PS602 no ';' separators for "free form text" authors
            if(trimmed.IndexOf(';') > -1)
            {
                String[] nameProps = StringUtils.split(trimmed, ';');
                //format for our data for authors is: <sys-id>;<signature>;<name>
                //PS602 note that the free form text version of the author names is missing
                //a record separator (which could be optional) and a failing return is made here

                item.Id = nameProps[0];

                if(nameProps.Length > 2)
                {
                    item.Name = nameProps[2];
                }
                if(nameProps.Length > 1)
                {
                    item.Signature = nameProps[1];
                }
            }
            else
            {
                //accept the strait text as the author text
                item.Name = trimmed;
            }
            return item;
        }
    }
}
