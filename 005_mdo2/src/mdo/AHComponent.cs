using System;
using System.Collections.Generic;

using veldania.med.garrolor.text;

namespace veldania.med.mdo {
    /// <summary>
    /// Represents a AH Component file entry in the ^DIC file
    /// </summary>
    /// <remarks>
    ///	<para>The possible AH Comp File fields.</para>
    /// <list type="table">
    /// <listheader>
    /// <term>piece (1 indexed)</term><description>description</description>
    /// </listheader>
    /// <item><term>1</term><description>ICD Code</description></item>
    /// <item><term>5</term><description>show Hdr name</description></item>
    /// <item><term>7</term><description>show occLimit</description></item>
    /// <item><term>^DIC global reference</term><description>grab component name from that</description></item>
    /// <item><term>#4, "ICD TEXT"</term><description>Show ICD text?</description></item>
    /// <item><term>#5.3, "HL LOCATION SHOWN IN REPORT"</term><description>Show HL Location</description></item>
    /// <item><term>#5.4, "HEADER NAME"</term><description>Header Name to Show</description></item>
    /// <item><term>#5.5, "COMPILE OCC LIMIT"</term><description>OCC Limit</description></item>
    /// <item><term>#5.6, "PRV NARR SHOWN IN REPORT"</term><description>Show PRV NARR</description></item>
    /// <item><term>#5.7, "COMPILE TIME LIMIT"</term><description>Time Limit</description></item>
    /// </list>
    /// </remarks>
    [Serializable]
    public class AHComponent : MutableNamedIdentifiable, IAHComponent {

        // Component cross-reference
        private String hdrName;
        private bool dispHdrName;
        private bool hLocShown;
        private bool dispHLoc;
        private String icdText;
        private bool dispICDText;
        private bool prvNarShown;
        private bool dispPrvNar;
        private String timeLimit;
        private bool dispTimeLimit;
        // index in group - for refresh
        private int compIndex = -1;

        //Subfile referneces
        private IList<IAHSubComp> subItems;

        //File references
        private IAHCompFile subCompFile;

        private int occLimit = -1;
        private bool dispOccLimit;

        public AHComponent () {
            // SubItems starts as an empty list, so it is never null after construction. The setter
            // can still replace it with null.
            this.SubItems = new List<IAHSubComp>();
        }

        /// <summary>
        /// Sets the index of this definition in the group for 
        /// display and rendering purposes in the Definitions area of 
        /// AH Reports.
        /// </summary>
        /// <remarks>
        /// <para>This is the order in the AH Report Definition List Item.</para>
        /// </remarks>
        virtual public int CompCtr {
            // Stays -1 until the group sets it, so -1 means no position has been assigned yet.
            get { return compIndex; }
            set { this.compIndex = value; }
        }


        /// <summary>
        /// Piece 2 of Id split on ";". For Id "12;34" this gives "34". SegSub gives the first piece
        /// of the same Id.
        /// </summary>
        virtual public string ComponentSegment {
            get {
                // Id is never null here, because the Id setter turns null into "", so piece always
                // gets a string.
                return StringUtils.piece(this.Id, ";", 2);
            }
        }


        /// <summary>
        /// <para>Display the header name set by the compilation process verses 
        /// the component name or value.</para> 
        /// <para>True for yes, False for no.</para>
        /// </summary>
        virtual public bool IsDispHdrName {
            get { return this.dispHdrName; }
            set { this.dispHdrName = value; }
        }


        /// <summary>
        /// <para>Display the HL Location name set by the compilation process.</para> 
        /// <para>True if so.</para>
        /// </summary>
        virtual public bool IsDispHLoc {
            get { return this.dispHLoc; }
            set { this.dispHLoc = value; }
        }


        /// <summary>
        /// <para>Display the ICD text for the component from the compilation process.</para> 
        /// <para>True if so.</para>
        /// </summary>
        virtual public bool IsDispICDText {
            get { return this.dispICDText; }
            set { this.dispICDText = value; }
        }
        

        /// <summary>
        /// Getter for the ovveride occurrence limit flag.
        /// </summary>
        /// <returns>true if it is to be displayed, false otherwise.</returns>
        virtual public bool IsDispOccLimit {
            get { return this.dispOccLimit; }
            set { this.dispOccLimit = value; }
        }


        /// <summary>
        /// <para>Display the PRV NARR from the compilation process.</para> 
        /// <para>Yes or no.</para>
        /// </summary>
        virtual public bool IsDispPrvNar {
            get { return this.dispPrvNar; }
            set { this.dispPrvNar = value; }
        }


        /// <summary>
        /// <para>Display the time limit set in the compilation process.</para> 
        /// <para>True if so.</para>
        /// </summary>
        virtual public bool IsDispTimeLimit {
            get { return this.dispTimeLimit; }
            set { this.dispTimeLimit = value; }
        }


        /// <summary>
        /// No default, so this is null until set. The IsDispHdrName flag is kept separately and is
        /// not tied to this value.
        /// </summary>
        virtual public string HdrName {
            get { return this.hdrName; }
            set { this.hdrName = value; }
        }


        /// <summary>
        /// Getter for the flag to use the header location in the Hospital
        /// Location file.
        /// <para>Niether DIGEST_OCCURRENCE screens or HSMR use this.</para>
        /// </summary>
        /// <returns>true if it is used, false otherwise.</returns>
        virtual public bool IsHLocInReport {
            get { return this.hLocShown; }
            set { this.hLocShown = value; }
        }


        /// <summary>
        /// Gets the ICD Text for this suborganizer component.
        /// Niether DIGEST_OCCURRENCE screens or HSMR use this.
        /// </summary>
        /// <returns>ICD text.</returns>
        virtual public string ICDText {
            get { return this.icdText; }
            set { this.icdText = value; }
        }


        /// <summary>
        /// Gets the identity of this component.
        /// </summary>
        override public string Id {
            get {
                return base.Id;
            }
            set {
                // A null Id is stored as "" so that SegSub and ComponentSegment can always split
                // Id without a null check.
                if ( value == null ) {
                    base.Id = "";
                } else {
                    base.Id = value;
                }
            }
        }


        /// <summary>
        /// Getter for the override limit.
        /// Niether DIGEST_OCCURRENCE screens or HSMR use this.
        /// </summary>
        /// <returns>the limit for this override.</returns>
        virtual public int OccLimit {
            // Starts at -1 until set. Like the other limit, it has no range check.
            get { return this.occLimit; }
            set { this.occLimit = value; }
        }


        /// <summary>
        /// Getter for the flag to use the PRV NARR field in the 
        /// Hospital Location file.
        /// Niether DIGEST_OCCURRENCE screens or HSMR use this.
        /// </summary>
        /// <returns>true if so, false otherwise.</returns>
        virtual public bool IsPrvNarInReport {
            get { return this.prvNarShown; }
            set { this.prvNarShown = value; }
        }


        /// <summary>
        /// Piece 1 of Id split on ";". For Id "12;34" this gives "12".
        /// </summary>
        virtual public string SegSub {
            get {
                return StringUtils.piece(Id, ";", 1);
            }
        }


        virtual public IAHCompFile SubCompFile {
            get { return this.subCompFile; }
            set { this.subCompFile = value; }
        }


        /// <summary>
        /// The setter keeps the caller's list rather than copying it, so later changes to that list
        /// show up here.
        /// </summary>
        virtual public IList<IAHSubComp> SubItems {
            get { return this.subItems; }
            set { this.subItems = value; }
        }


        /// <summary>
        /// Getter for the time limit to retrieve data.
        /// Niether DIGEST_OCCURRENCE screens or HSMR use this.
        /// </summary>
        /// <returns>a relative time period limit.</returns>
        virtual public string TimeLimit {
            get { return this.timeLimit; }
            set { this.timeLimit = value; }
        }

        /// <summary>
        /// Explicit interface members forward to this class's Name and Id. Callers using the
        /// interface therefore get the same values, including "" for a null Id.
        /// </summary>
        string INamedIdentifiable.Name {
            get {
                return Name;
            }
        }

        string IIdentifiable.Id {
            get {
                return Id;
            }
        }
    }
}
