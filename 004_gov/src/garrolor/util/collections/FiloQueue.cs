/*
 * A stack over an ArrayList. Items are added at the end and pop takes from the end, while
 * popOtherEnd takes the oldest item from the front. Null items are ignored, so a null result
 * always means the queue was empty.
 */
using System;
using System.Collections;
using veldania.med.garrolor.util;
using veldania.med.garrolor.text;

namespace veldania.med.garrolor.util.collections 
{
  /// <summary>
  /// Implements a FILO queue, first in last out.
  /// </summary>
  public class FiloQueue : AbstractQueue, IDoubleEndQueue
  { 
     public FiloQueue() 
	 { 
		 list = new ArrayList();
	 }
	     
	 public object popOtherEnd() 
	 {
		 if (list.Count < 1) 
		 {
			 return null;
		 }
		 // Takes the oldest item at index 0. Every later element shifts down by one.
		 object ob = list[0];
		 list.RemoveAt(0);
		 return ob;
	 }	
	     
	 public void push(object item) 
	 {
		 // Nulls are dropped so a null from pop can only mean the queue is empty.
		 if (item == null) 
		 {
			 return;
		 }
		 this.list.Add(item);
	 }	
	    
	 public object pop() 
	 {
		 if (list.Count < 1) 
		 {
			 return null;
		 }
		 object ob = list[list.Count-1];
		 list.RemoveAt(list.Count-1);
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
		 return list[list.Count-1];
	 }
  }
}
