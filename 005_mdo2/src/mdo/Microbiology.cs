/*
 * Holds one microbiology result as get/set properties over protected fields, with no logic beyond
 * storing and returning values. The five string fields start as empty strings and Timestamp starts
 * null. Because the fields are protected, a subclass can read or change them directly without
 * going through the properties.
 */
using veldania.med.garrolor.util;
using veldania.med.mdo;
using veldania.med.mdo.dao;
using veldania.med.mdo.dates;
using veldania.med.mdo.parsing;
using veldania.med.mdo.parsing.format;
using veldania.med.mdo.site;

namespace veldania.med.mdo
{
    /// <summary>
    /// Contains simple java-bean access to all instance data.
    /// </summary>
    /// <version>$Revision: 16853 $ $Date: 2008-06-24 10:05:16 -0400 (Tue, 24 Jun 2008) $</version>
    public class Microbiology : AbstractClinicalData, IMicrobiology
    {

        //==================
        // INSTANCE DATA
        //==================
        protected string accessionNumber = "";
        /// <summary>
        /// These empty-string defaults mean a new instance reads "" for Name, Sample, Specimen,
        /// AccessionNumber and Text until a setter stores another value, null included.
        /// </summary>
        protected string name = "";
        protected string sample = "";
        protected string specimen = "";
        protected string text = "";
        /// <summary>
        /// The only field with no initializer, so Timestamp is null until it is set.
        /// </summary>
        protected IMdoDate timestamp;


        public IMdoDate Timestamp
        {
            get
            {
                return timestamp;
            }
            set
            {
                timestamp = value;
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public string Sample
        {
            get
            {
                return sample;
            }
            set
            {
                sample = value;
            }
        }

        public string Specimen
        {
            get
            {
                return specimen;
            }
            set
            {
                specimen = value;
            }
        }

        public string AccessionNumber
        {
            get
            {
                return accessionNumber;
            }
            set
            {
                accessionNumber = value;
            }
        }

        public string Text
        {
            get
            {
                return this.text;
            }
            set
            {
                this.text = value;
            }
        }
    }
}
