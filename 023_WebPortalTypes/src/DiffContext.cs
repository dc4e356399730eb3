/*
 * Wraps the objects of one detected change. Make copies its arguments in order, and DiffChanges
 * reads only the first item.
 */
using System.Collections.Generic;

namespace WebPortal.Types
{
	public class DiffContext
	{
		public static DiffContext Make(params object[] items)
		{
			var ctxt = new DiffContext();
			ctxt.Items.AddRange(items);
			return ctxt;
		}
		public List<object> Items { get; set; } = new List<object>();
	}
}
