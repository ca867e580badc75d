/*
 * Adds an IRxop to the caller's list when its expire-or-cancel date is unset or falls within the
 * given interval; a null IRxop is skipped.
 */
using System;
using System.Collections;
using veldania.med.mdo.dates;

namespace veldania.med.mdo.parsing
{
	
	using IRxop = veldania.med.mdo.IRxop;
	
	public class RxopHelper
	{

        public static void addToListByExpireDate(System.Collections.IList list, veldania.med.mdo.IRxop rxop, veldania.med.mdo.dates.ITimeInterval time) {
            if (rxop != null) {
                // Both ends of the interval count as inside.
                if (rxop.ExpireOrCancelDate == null || (rxop.ExpireOrCancelDate.CompareTo(time.FromDate) >= 0 && rxop.ExpireOrCancelDate.CompareTo(time.ToDate) <= 0)) {
                    list.Add(rxop);
                }
            }
        }
	}
}
