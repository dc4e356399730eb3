/*
 * Maps rows of the aoe_questions table through Dapper.Contrib and converts them to and from a view
 * model that uses short, unprefixed names. ToViewModel copies every column, including the key.
 * ToEntity copies every field except id, so the entity it returns has aoeq_id left at 0. Both
 * conversions return null for null input.
 */
using Dapper.Contrib.Extensions;

namespace WebPortal.Types
{
	[Table("aoe_questions")]
	public class AoeQuestionEntity
	{
		/// <summary>
		/// Dapper.Contrib treats a [Key] property as database-generated and leaves it out of
		/// inserts.
		/// </summary>
		[Key]
		public int aoeq_id { get; set; }
		public string aoeq_code { get; set; }
		public long aoeq_uid { get; set; }
		public string aoeq_text { get; set; }
		public string aoeq_ui { get; set; }
		public string aoeq_options { get; set; }
		public bool aoeq_shared { get; set; }
	}
	public class AoeQuestionViewModel
	{
		public int id { get; set; }
		public string code { get; set; }
		public long uid { get; set; }
		public string text { get; set; }
		public string ui { get; set; }
		public string options { get; set; }
		public bool shared { get; set; }
	}

	public static class AoeQuestionModelExtensions
	{
		public static AoeQuestionEntity ToEntity(this AoeQuestionViewModel model)
		{
			if (model == null)
				return null;
			else
				return new AoeQuestionEntity()
				{
					aoeq_code = model.code,
					aoeq_uid = model.uid,
					aoeq_text = model.text,
					aoeq_ui = model.ui,
					aoeq_options = model.options,
					aoeq_shared = model.shared,
				};
		}
	}

	public static class AoeQuestionEntityExtensions
	{
		public static AoeQuestionViewModel ToViewModel(this AoeQuestionEntity entity)
		{
			if (entity == null)
				return null;
			else
				return new AoeQuestionViewModel()
				{
					id = entity.aoeq_id,
					code = entity.aoeq_code,
					uid = entity.aoeq_uid,
					text = entity.aoeq_text,
					ui = entity.aoeq_ui,
					options = entity.aoeq_options,
					shared = entity.aoeq_shared,
				};
		}
	}
}
