/*
 * Binds the "Auth" configuration section, whose Jwt part holds one Secret string.
 */
namespace WebPortal.Services
{
    public class AuthOptions
    {
        public const string SectionName = "Auth";

        public JwtOptions Jwt { get; set; }
    }

    public class JwtOptions
    {
        public string Secret { get; set; }
    }
}
