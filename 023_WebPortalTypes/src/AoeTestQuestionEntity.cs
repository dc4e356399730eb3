/*
 * Maps the aoe_test_questions table, where each row links a test id to a question uid with a
 * required flag, and converts rows to and from a view model. ToViewModel copies every field.
 * ToEntity skips id, so the entity's key stays 0. Both return null on null input.
 */
using Dapper.Contrib.Extensions;

namespace WebPortal.Types
{
	[Table("aoe_test_questions")]
	public class AoeTestQuestionEntity
	{
		[Key]
		public int aoetq_id { get; set; }
		public int aoetq_test_id { get; set; }
		public long aoetq_question_uid { get; set; }
		public bool aoetq_required { get; set; }
	}

	public class AoeTestQuestionViewModel
	{
		public int id { get; set; }
		public int test_id { get; set; }
		public long question_uid { get; set; }
		public bool required { get; set; }
	}

	public static class AoeTestQuestionModelExtensions
	{
		public static AoeTestQuestionEntity ToEntity(this AoeTestQuestionViewModel model)
		{
			if (model == null)
				return null;
			else
				return new AoeTestQuestionEntity()
				{
					aoetq_test_id = model.test_id,
					aoetq_question_uid = model.question_uid,
					aoetq_required = model.required
				};
		}
	}

	public static class AoeTestQuestionEntityExtensions
	{
		public static AoeTestQuestionViewModel ToViewModel(this AoeTestQuestionEntity entity)
		{
			if (entity == null)
				return null;
			else
				return new AoeTestQuestionViewModel()
				{
					id = entity.aoetq_id,
					test_id = entity.aoetq_test_id,
					question_uid = entity.aoetq_question_uid,
					required = entity.aoetq_required
				};
		}
	}
}
