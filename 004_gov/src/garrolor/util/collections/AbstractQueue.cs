using System;
using System.Collections;
using veldania.med.garrolor.util;

namespace veldania.med.garrolor.util.collections 
{
  /// <summary>
  /// Base class implementation for all the queues in LKS.
  /// </summary>
  public abstract class AbstractQueue 
  { 
  	 /// <summary>
  	 /// The actual queue, initialized by subclasses.
  	 /// </summary>
	 protected IList list;
   
	 /// <summary>
	 /// Subclasses must assign list in their constructor. IsEmpty, Size, clear and drain all
	 /// dereference it.
	 /// </summary>
	 ~AbstractQueue() 
	 {
			IList tmpList = this.list;
			if (tmpList != null) 
			{
			  tmpList.Clear();
			}
			this.list = null;
	 }

	 /// <summary>
	 /// Returns the entire queue contents and empties the queue.
	 /// </summary>
	 /// <returns></returns>
	 public IList drain() 
	 {
	       // The contents are copied before clear, so the returned list keeps the items in their
	       // stored order.
	       IList tmpList = new ArrayList(list);
		   clear();
		   return tmpList;
	 }
	   
	 public bool IsEmpty 
	 {
	 	get
	 	{
	        return list.Count < 1;
	 	}
	 }
	   
	 public int Size 
	 {
	 	get
	 	{
		    return list.Count;
	 	}
	 }
	 
	 /// <summary>
	 /// Empties the queue.
	 /// </summary>
	 public void clear() 
	 {
	        this.list.Clear();
	 }
   } 
}
