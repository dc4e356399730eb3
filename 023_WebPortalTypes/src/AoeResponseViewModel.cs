/*
 * Converts between AoeResponseEntity and its view model. ToViewModel copies all four stored
 * fields. ToEntity drops id, so aoer_id stays 0 and the new entity keeps its default recordstatus
 * of "New". Both return null for null input.
 */
namespace WebPortal.Types
{
	public class AoeResponseViewModel
	{
		public int id { get; set; }
		public int order_id { get; set; }
		public long question_uid { get; set; }
		public string response { get; set; }
	}

	public static class AoeResponseModelExtensions
	{
		public static AoeResponseEntity ToEntity(this AoeResponseViewModel model)
		{
			if (model == null)
				return null;
			else
				return new AoeResponseEntity()
				{
					aoer_order_id = model.order_id,
					aoer_question_uid = model.question_uid,
					aoer_response = model.response,
				};
		}
	}

	public static class AoeResponsesEntityExtensions
	{
		public static AoeResponseViewModel ToViewModel(this AoeResponseEntity entity)
		{
			if (entity == null)
				return null;
			else
				return new AoeResponseViewModel()
				{
					id = entity.aoer_id,
					order_id = entity.aoer_order_id,
					question_uid = entity.aoer_question_uid,
					response = entity.aoer_response
				};
		}
	}
}
