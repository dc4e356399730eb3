/*
 * String-keyed dictionary with a helper that builds key-value pairs. The copy constructor adds
 * each entry of another instance and throws if the source is null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace prineTia.Framework.Imported
{
	public class xParamDictionaryBase<TValue> : Dictionary<string, TValue>
	{
		public static KeyValuePair<string, TValue> Make(string key_, TValue value_)
		{ return new KeyValuePair<string, TValue>(key_, value_); }
		public xParamDictionaryBase() { }
		public xParamDictionaryBase(xParamDictionaryBase<TValue> params_)
		{
			foreach (var p in params_)
				base.Add(p.Key, p.Value);
		}
	}
}
