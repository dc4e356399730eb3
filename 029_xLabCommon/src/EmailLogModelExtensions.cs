/*
 * Turns each row of an email log query into an EmailLogDto, reading email_status as an integer
 * cast to eEmailStatus, and marks each one Existing.
 */
using prineTia.Framework;
using System.Data;
using xLab.Enums;

namespace xLab.Common
{
	public static class EmailLogModelExtensions
	{
		public static void Init( this EmailLogModel model_, DataTable dt_ )
		{
			foreach( DataRow dr in dt_.Rows )
			{
				EmailLogDto model = new EmailLogDto
				{
					email_id = dr.ToInt( "email_id" ),
					email_to = dr.ToDbString( "email_to" ),
					email_status = (eEmailStatus)dr.ToInt( "email_status" ),
					email_message = dr.ToDbString( "email_message" ),
					email_facility = dr.ToInt( "email_facility" ),
					Status = eStatus.Existing
				};
				
				// Appends to lDto without clearing it; an empty table adds nothing.
				model_.lDto.Add( model );
			}
		}
	}
}
