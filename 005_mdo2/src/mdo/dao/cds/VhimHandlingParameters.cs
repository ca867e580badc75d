using System;
using veldania.med.garrolor.util;

namespace veldania.med.mdo.dao.cds
{
    /**
	 * This is a generic collection of information
	 * used to process CDS II data and parse it into
	 * a usable instance.
	 */
    public class VhimHandlingParameters
    {
        /** a handy string name for whatever this means */
        public String name;

        /** the VHIM template ID that is used in a CDS II call */
        public String templateId;

        /** the VHIM filter ID that is used in a CDS II call */
        public String filterId;

        /** this parses objects in a collection of strings */
        public IFormat parser;

        /// <summary>
        /// All four values are stored as given, with no null checks.
        /// </summary>
        public VhimHandlingParameters(String name, String vhimTemplateId,
            String vhimFilterId, IFormat objectParser)
        {
            this.name = name;
            templateId = vhimTemplateId;
            filterId = vhimFilterId;
            parser = objectParser;
        }

        /// <summary>
        /// Leaving out the filter ID stores an empty string rather than null.
        /// </summary>
        public VhimHandlingParameters(String name, String vhimTemplateId,
            IFormat objectParser) : this(name, vhimTemplateId, "", objectParser) { }
    }
}
