using System;
using System.Collections;
using veldania.med.garrolor.util;
using veldania.med.garrolor.text;

namespace veldania.med.garrolor.util.collections 
{
  /// <summary>
  /// Implements an FIFO queue, e.g. the first object pushed into the queue
  /// is the first to be popped off the queue.
  /// 
  /// push:
  /// 
  /// 1. -->|4||3||2|--> pop.
  /// 
  /// </summary>
  public class FifoQueue : AbstractQueue, IQueue
  { 
	  public FifoQueue() 
	  {
		  this.list = new ArrayList();
	  }
	 
	 /// <summary>
	 /// Null items are accepted, so a null from pop can mean either an empty queue or a stored
	 /// null.
	 /// </summary>
	 public void push(object item) 
	 {
	    this.list.Add(item);
	 }	 
	  
	 public object pop() 
	 {
		 if (this.Size < 1) 
		 {
			  return null;
		 }
		 // Removing index 0 shifts every remaining element of the ArrayList.
		 object ob = this.list[0];
		 this.list.RemoveAt(0);
		 return ob;
	 }	
	 	
	 public object getOldest() 
	 {
	    if (list.Count < 1) 
		{
		  return null;
		}
		return list[0];
	 }
	  
	 public object getYoungest() 
	 {
		if (list.Count < 1) 
		{
		  return null;
		} 
		return this.list[list.Count-1];
	 }	  
  } 
}
