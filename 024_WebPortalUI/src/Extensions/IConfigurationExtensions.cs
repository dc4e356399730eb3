/*
 * Decrypts one configuration value in place: for the named section, when its "encrypted" flag is
 * missing or true, the key's value is replaced by Rijndael.Decrypt of it under the class's
 * constant key.
 */
using Microsoft.Extensions.Configuration;

using WebPortal.Types.Crypto;

namespace WebPortal.UI.Extensions
{
	public static class IConfigurationExtensions
	{
		private const string SecretKey = "<encryption-key>";

		public static IConfiguration Unprotect(
			this IConfiguration cfg,
			string section,
			string key)
		{
			var configSection = cfg.GetSection(section);
			// A missing key leaves the section untouched, and cfg is returned for chaining.
			if ((configSection.GetValue<bool?>("encrypted", true) ?? true) &&
				configSection.GetValue<string?>(key, null) is string cipher)
			{
				configSection[key] = Rijndael.Decrypt(cipher, SecretKey);
			}

			return cfg;
		}
	}
}
