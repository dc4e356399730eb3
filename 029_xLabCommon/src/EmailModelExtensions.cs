/*
 * Maps email rows into EmailDto objects marked Existing, looking up each row's device to fill
 * device and dev_facility.
 */
using prineTia.Framework;
using System.Data;
using xLab.Enums;

namespace xLab.Common
{
	public static class EmailModelExtensions
	{
		/// <summary>
		/// Fills the single Dto from one row. DeviceModel.ReadByID runs twice for the same id, once
		/// for device and once for its dev_facility.
		/// </summary>
		public static void Init( this EmailModel model_, DataRow dr_ )
		{
			model_.Dto = new EmailDto
			{
				email_id = dr_.ToInt( "email_id" ),
				email_devid = dr_.ToInt( "email_devid" ),
				email_attributes = dr_.ToInt( "email_attributes" ),
				email_auto = dr_.ToBool( "email_auto" ),
				email_dt = dr_.DbToDateTime("email_dt"),
				lastmodified = dr_.DbToDateTime("lastmodified"),
				device = DeviceModel.ReadByID( dr_.ToInt( "email_devid" ) ),

				dev_facility = DeviceModel.ReadByID( dr_.ToInt( "email_devid" ) ).dev_facility,
	
				Status = eStatus.Existing
			};
		}

		public static void Init( this EmailModel model_, DataTable dt_ )
		{
			foreach( DataRow dr in dt_.Rows )
			{
				EmailDto model = new EmailDto
				{
					email_id = dr.ToInt( "email_id" ),
					email_devid = dr.ToInt( "email_devid" ),
					email_attributes = dr.ToInt( "email_attributes" ),
					email_auto = dr.ToBool( "email_auto" ),
					email_dt = dr.DbToDateTime("email_dt"),
					lastmodified = dr.DbToDateTime("lastmodified"),
					device = DeviceModel.ReadByID( dr.ToInt( "email_devid" ) ),
					
					dev_facility = DeviceModel.ReadByID( dr.ToInt( "email_devid" ) ).dev_facility,
					
					Status = eStatus.Existing
				};
				
				// Appends to lDto without clearing it; ReadPersistent passes a new model, so the
				// list starts empty there.
				model_.lDto.Add( model );
			}
		}
	}
}
