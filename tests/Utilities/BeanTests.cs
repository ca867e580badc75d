/*
 * Covers the reflection and collection helpers. BeanWrapper reads and writes properties by name,
 * BeanUtil compares and hashes with nulls, and FIFO and FILO queues pop from either end.
 * CollectionUtils compares maps by content and extends lists.
 */
using System;
using System.Collections;
using veldania.med.garrolor.util;
using veldania.med.garrolor.util.collections;
using Xunit;

namespace Backend.Tests.Utilities
{
	public class BeanTests
	{
		/// <summary>
		/// Count and Name are properties, while ward only has getWard and setWard methods, so the
		/// wrapper must also resolve the get/set pair.
		/// </summary>
		public class Visit
		{
			public int Count { get; set; }
			public string Name { get; set; }
			private string ward = "";
			public string getWard() { return ward; }
			public void setWard(string value) { ward = value; }
		}

		[Fact]
		public void BeanWrapperGetsAndSetsByName()
		{
			Visit visit = new Visit();
			BeanWrapper wrapper = new BeanWrapper(visit);
			// The string "42" is converted to the int property type.
			wrapper.setProperty("Count", "42");
			wrapper.setProperty("Name", "CLINIC");
			// "ward" reaches the private field through setWard.
			wrapper.setProperty("ward", "3 EAST");
			Assert.Equal(42, visit.Count);
			Assert.Equal("CLINIC", wrapper.getProperty("Name"));
			Assert.Equal("3 EAST", wrapper.getProperty("ward"));
			Assert.True(wrapper.isWritableProperty("ward"));
			// A dotted name is not readable on this bean.
			Assert.False(wrapper.isReadableProperty("a.b"));
			Assert.Throws<ArgumentException>(() => wrapper.getProperty("Unknown"));
			Assert.Throws<ArgumentException>(() => wrapper.setProperty("Unknown", "x"));
		}

		[Fact]
		public void BeanUtilIsNullSafe()
		{
			// Two nulls are equal, null hashes to 0, and null sorts before any value.
			Assert.True(BeanUtil.equalsNullSafe(null, null));
			Assert.False(BeanUtil.equalsNullSafe("a", null));
			Assert.Equal(0, BeanUtil.hashCodeNullSafe(null));
			Assert.True(BeanUtil.compareNullSafe(null, "a") < 0);
			Assert.Equal(0, BeanUtil.compareNullSafe("a", "a"));
		}

		[Fact]
		public void QueuesKeepTheirOrder()
		{
			FifoQueue fifo = new FifoQueue();
			FiloQueue filo = new FiloQueue();
			foreach (string s in new[] { "1", "2", "3" })
			{
				fifo.push(s);
				filo.push(s);
			}
			// Pushing null adds nothing: the next pop still gives "3".
			filo.push(null);
			// FIFO pops the oldest "1" and leaves "3" as the youngest.
			Assert.Equal("1", fifo.pop());
			Assert.Equal("3", fifo.getYoungest());
			Assert.Equal("3", filo.pop());
			// After "3" is popped, the other end yields "1", and drain returns the one remaining
			// item, "2".
			Assert.Equal("1", filo.popOtherEnd());
			Assert.Equal(new ArrayList { "2" }, filo.drain());
			Assert.True(filo.IsEmpty);
			// Popping an empty queue returns null instead of throwing.
			Assert.Null(filo.pop());
		}

		[Fact]
		public void CollectionUtilsComparesMapsAsSets()
		{
			Hashtable a = new Hashtable { { "506", "100" }, { "200", "7" } };
			Hashtable b = new Hashtable { { "200", "7" }, { "506", "100" } };
			// Maps with the same pairs in a different insertion order are equal and hash alike. A
			// changed value or a missing key makes them unequal.
			Assert.True(CollectionUtils.equalsMap(a, b));
			Assert.Equal(CollectionUtils.getHashCode(a), CollectionUtils.getHashCode(b));
			b["506"] = "101";
			Assert.False(CollectionUtils.equalsMap(a, b));
			b.Remove("506");
			Assert.False(CollectionUtils.equalsMap(a, b));
			IList list = CollectionUtils.getListOfOneItem("x");
			CollectionUtils.addAll(list, new[] { "y", "z" });
			Assert.Equal(new ArrayList { "x", "y", "z" }, list);
			// A null target list throws ArgumentException.
			Assert.Throws<ArgumentException>(() => CollectionUtils.addAll(null, new[] { "y" }));
			Assert.Empty(CollectionUtils.EmptyListInstance);
		}
	}
}
