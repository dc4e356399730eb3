/*
 * Loads a client's field metadata and system settings from the API for pages and tag helpers to
 * read. InitFieldMetadata must be awaited before either list or GetSetting is used, since both
 * lists start as null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;

using WebPortal.Services;
using WebPortal.Types;

namespace WebPortal.UI.Pages
{
	public class FieldMetadataPageModel : ApiServicePageModel
	{
		public List<OrderDefaults> FieldMetadata { get; private set; } = null!;
		public List<ParamViewModel> SystemSettings { get; private set; } = null!;

		public FieldMetadataPageModel(
			ApiService api_, ClaimsPrincipal user_
		) : base(api_, user_)
		{
		}

		protected async Task InitFieldMetadata(
			string clientId_)
		{
			FieldMetadata = await api.GetAllFieldMetadata(clientId_);
			SystemSettings = await api.GetSettingsByModule(clientId_, "system_settings");
		}

		public string GetSetting(string key_, string default_)
		{
			// Names match case-insensitively and the first hit wins; default_ is returned when
			// nothing matches or the value is null.
			return SystemSettings.FirstOrDefault((itm) => string.Compare(itm.name, key_, true) == 0)?.value ?? default_;
		}
	}
}
