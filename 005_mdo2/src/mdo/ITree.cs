/*
 * Declares a tree node that holds an untyped object and a non-generic list of children.
 */
using System;
using System.Collections;

namespace veldania.med.mdo
{
	public interface ITree
	{
        System.Collections.IList Children { get; }
	    object Object { get; }
    }
}
