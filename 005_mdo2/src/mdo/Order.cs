/*
 * Holds one order's data as a serializable bean that implements IOrder. Every property is a
 * virtual pass-through to a protected field, with no validation, conversion or defaulting.
 * Whatever a caller or parser assigns, including null, is read back unchanged. Because the class
 * is marked Serializable, binary serialization copies all eleven fields, so the objects held in
 * Duration, Group and Provider must themselves be serializable at runtime or serialization fails.
 * Subclasses can override any accessor or write the fields directly.
 */
using System;
using veldania.med.mdo.dates;
using veldania.med.mdo.person;
using veldania.med.mdo.text;

namespace veldania.med.mdo
{
    /// <summary>
    /// Serializable applies to fields rather than properties, so any field added here is serialized
    /// too unless it is marked NonSerialized.
    /// </summary>
    [Serializable]
    public class Order : IOrder
	{
        public virtual string ChartRev
        {
            set
            {
                this.chartRev = value;
            }
            get
            {
                return this.chartRev;
            }
        }
        public virtual veldania.med.mdo.dates.ITimeInterval Duration
        {
            set
            {
                this.duration = value;
            }
            get
            {
                return this.duration;
            }
        }
        public virtual bool Flag
        {
            set
            {
                this.flag = value;
            }
            get
            {
                return this.flag;
            }

        }
        public virtual INamedIdentifiable Group
        {
            set
            {
                this.group = value;
            }
            get
            {
                return this.group;
            }
        }
        /// <summary>
        /// Id reads and writes the field named ID, so subclass code must use that field and not a
        /// lowercase id.
        /// </summary>
        public virtual string Id
        {
            set
            {
                this.ID = value;

            }
            get
            {
                return this.ID;
            }
        }
        public virtual veldania.med.mdo.person.IPerson Provider
        {
            set
            {
                this.provider = value;
            }
            get
            {
                return this.provider;
            }
        }
        /// <summary>
        /// Signature is held as an int, unlike the string fields around it, and reads as zero until
        /// it is assigned.
        /// </summary>
        public virtual int Signature
        {
            set
            {
                this.signature = value;
            }
            get
            {
                return this.signature;
            }
        }
        public virtual string Status
        {
            set
            {
                this.status = value;
            }
            get
            {
                return this.status;
            }
        }
        public virtual string Text
        {
            set
            {
                this.text = value;
            }
            get
            {
                return this.text;
            }
        }
        public virtual string VerClerk
        {
            set
            {
                this.verClerk = value;
            }
            get
            {
                return this.verClerk;
            }
        }
        public virtual string VerNurse
        {
            set
            {
                this.verNurse = value;
            }
            get
            {
                return this.verNurse;
            }
        }

        protected string chartRev;
        protected ITimeInterval duration;
        protected bool flag;
        protected INamedIdentifiable group;
        protected string ID;
        protected IPerson provider;
        protected int signature;
        protected string status;
        protected string text;
        protected string verClerk;
        protected string verNurse;
    }
}
