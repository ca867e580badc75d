/*
 * Holds one lab order as plain get/set properties over private fields, with no checks or logic of
 * its own. The five string fields start as empty strings, so a new order reads "" for them; the
 * three dates start null until set.
 */
using veldania.med.garrolor.util;
using veldania.med.mdo;
using veldania.med.mdo.dates;
using veldania.med.mdo.dao;
using veldania.med.mdo.parsing;
using veldania.med.mdo.parsing.format;
using veldania.med.mdo.site;

namespace veldania.med.mdo
{
    /// <summary>
    /// Contains simple java-bean access to all instance data.
    /// </summary>
    /// <version>$Revision: 14869 $</version>
    public class LabOrder : AbstractClinicalData, ILabOrder
    {
        
        //==================
        // INSTANCE DATA
        //==================

        public veldania.med.mdo.dates.IMdoDate CollectionDate
        {
            get {
                // CollectionDate returns whatever was last assigned, or null if it was never set.
                return collectionDate;
            }
            set {
                collectionDate = value;
            }
        }

        /// <summary>
        /// None of the setters checks its value, so any of them can store null over the
        /// empty-string default.
        /// </summary>
        public string TestName
        {
            get {
                return testName;
            }
            set {
                testName = value;
            }
        }

        public string Specimen
        {
            get {
                return specimen;
            }
            set {
                specimen = value;
            }
        }

        public string Urgency
        {
            get {
                return urgency;
            }
            set {
                urgency = value;
            }
        }

        public string Provider
        {
            get {
                return provider;
            }
            set {
                provider = value;
            }
        }

        public veldania.med.mdo.dates.IMdoDate OrderedDate
        {
            get {
                return orderedDate;
            }
            set {
                orderedDate = value;
            }
        }

        /// <summary>
        /// AccessionNumber is stored as given; nothing here checks its format or that it is unique.
        /// </summary>
        public string AccessionNumber
        {
            get {
                return accessionNumber;
            }
            set {
                accessionNumber = value;
            }
        }

        public veldania.med.mdo.dates.IMdoDate AvailableDate
        {
            get {
                return availableDate;
            }
            set {
                availableDate = value;
            }
        }

        /// <summary>
        /// Status and Urgency are free text; no set of allowed values is enforced here.
        /// </summary>
        public string Status
        {
            get {
                return status;
            }
            set {
                status = value;
            }
        }

        /// <summary>
        /// String fields start as "" rather than null, so reading them before any set never yields
        /// null.
        /// </summary>
        private string accessionNumber="";
        /// <summary>
        /// Date fields have no initializer, so AvailableDate, CollectionDate and OrderedDate stay
        /// null until their setters run.
        /// </summary>
        private IMdoDate availableDate;
        private IMdoDate collectionDate;
        private string provider="";
        private IMdoDate orderedDate;
        private string specimen="";
        private string status="";
        private string testName="";
        private string urgency="";
    }
}
