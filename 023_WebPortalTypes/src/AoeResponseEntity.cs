/*
 * Maps the aoe_responses table and supplies two equality comparers that both hash on aoer_id.
 * recordstatus, which starts as "New", and the static comparer properties are marked Write(false),
 * so Dapper.Contrib does not write them as columns.
 */
using System.Collections.Generic;
using Dapper.Contrib.Extensions;

namespace WebPortal.Types
{
	[Table("aoe_responses")]
	public class AoeResponseEntity
	{
		[Key]
		public int aoer_id { get; set; }
		public int aoer_order_id { get; set; }
		public long aoer_question_uid { get; set; }
		public string aoer_response { get; set; }
		[Write(false)]
		public string recordstatus { get; set; } = "New";

		[Write(false)]
		public static AoeResponseEntityComparer DefaultComparer { get; } = new AoeResponseEntityComparer();
		[Write(false)]
		public static AoeResponseEntityComparer ModificationComparer { get; } = new AoeResponseEntityComparer(true);
	}
	public class AoeResponseEntityComparer : IEqualityComparer<AoeResponseEntity>
	{
		/// <summary>
		/// When true, two responses with the same id and the same order id count as unequal, so
		/// only changed pairs compare equal.
		/// </summary>
		private readonly bool IsModificationComparer;
		public AoeResponseEntityComparer(bool isModificationComparer_ = false)
		{ IsModificationComparer = isModificationComparer_; }
		/// <summary>
		/// Either side null gives false, even when both are null. Different ids give false. The
		/// same id with different order ids gives true. The same id and the same order id gives
		/// true for DefaultComparer and false for ModificationComparer. For example, {id 5, order
		/// 1} against {id 5, order 1} is equal under DefaultComparer but not under
		/// ModificationComparer.
		/// </summary>
		public bool Equals(AoeResponseEntity x, AoeResponseEntity y)
		{
			if (x == null || y == null)
				return false;
			if (x.aoer_id != y.aoer_id)
				return false;
			if (x.aoer_order_id != y.aoer_order_id)
				return true;
			return !IsModificationComparer;
		}

		public int GetHashCode(AoeResponseEntity obj)
		{
			if (obj == null)
				return 0;
			// Only aoer_id is hashed, which keeps the hash consistent with Equals. For id 5 the
			// hash is 17*23+5 = 396.
			int hashCode = 17;
			hashCode = (hashCode * 23) + obj.aoer_id.GetHashCode();
			return hashCode;
		}
	}
}
