/*
 * Declares a named medication record that is also a text field and a site- and protocol-aware row,
 * with error and detail-check contracts. It carries order, pharmacy and Rx numbers, cost, issue,
 * last-fill and expire-or-cancel dates, provider, quantity, and the Rem and Sig strings.
 */
using veldania.med.mdo.dates;
using veldania.med.mdo.site;
using veldania.med.mdo.text;
using veldania.med.mdo.dao;


namespace veldania.med.mdo
{
	public interface IRxop: INamedIdentifiable,IDetailErrorAware, ITextField,IMdoRow,IFacilityInfoAware,IProtocolAware,IDetailCheckable
    {
        /// <summary>
        /// One date field covers both expiry and cancellation, and nothing here says which of the
        /// two a given value records.
        /// </summary>
        IMdoDate ExpireOrCancelDate
        {
            get;
            set;
        }
        string OrderNum
        {
            get;
            set;
        }

        string PharmID
        {
            get;
            set;
        }

        /// <summary>
        /// Unlike OrderNum and PharmID, which are plain strings, the Rx number is typed as an
        /// ITextBasedField.
        /// </summary>
        ITextBasedField RxNum
        {
            get;
            set;
        }

        /// <summary>
        /// Cost uses the IDoubleText type rather than a plain number or string.
        /// </summary>
        IDoubleText Cost
        {
            get;
            set;
        }

        IMdoDate IssueDate
        {
            get;
            set;
        }

        IMdoDate LastFillDate
        {
            get;
            set;
        }

        string Provider
        {
            get;
            set;
        }
       
        string Qty
        {
            get;
            set;
        }

        string Rem
        {
            get;
            set;
        }
        string Sig
        {
            get;
            set;
        }
    }
}
