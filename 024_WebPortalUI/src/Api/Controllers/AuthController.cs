/*
 * Issues a bearer token on sign-in. The posted credentials go to ApiService.Login, and on success
 * the returned user fields plus the requested client id become claims. Those claims go into a JWT
 * signed with HMAC-SHA256 using the configured secret. The controller carries neither Authorize
 * nor an antiforgery attribute, so callers can reach it before they hold a token.
 */
namespace WebPortal.UI.Api.Controllers
{
    using System;
    using System.Security.Claims;
    using System.Text;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.IdentityModel.Tokens;
    using Microsoft.Extensions.Options;
    using WebPortal.Types;
    using WebPortal.Services;

    [ApiController]
    [Route("/api/wp2")]
    public class AuthController : ControllerBase
    {
        private readonly ApiService api;
        private readonly AuthOptions authz;

        public AuthController(ApiService api_, IOptions<AuthOptions> authz_)
        {
            this.api = api_;
            // Options are read once at construction, and the Jwt.Secret inside keys every token
            // this instance issues.
            this.authz = authz_.Value;
        }

        // Methods
        [HttpPost("auth/signin")]
        public async Task<ActionResult> SignIn([FromBody] LoginReqModel loginReq_)
        {
            try
            {
                var wpUser =  await this.api.Login(loginReq_);
                
                 // All is well, sign them in.
                var claims = new [] {
                    new Claim(WpClaimTypes.ClientId, loginReq_.ClientId),
                    new Claim(WpClaimTypes.UserId, wpUser.user_id.ToString()),
                    new Claim(WpClaimTypes.UserCode, wpUser.user_code),
                    new Claim(WpClaimTypes.FullName, wpUser.full_name)
                };

                var tokenDescriptor = new SecurityTokenDescriptor
                {
                    Subject = new ClaimsIdentity(claims),
                    Expires = DateTime.UtcNow.AddDays(7),
                    SigningCredentials = new SigningCredentials(new SymmetricSecurityKey(Encoding.ASCII.GetBytes(this.authz.Jwt.Secret)), SecurityAlgorithms.HmacSha256Signature)
                };

                var tokenHandler = new System.IdentityModel.Tokens.Jwt.JwtSecurityTokenHandler();
                var token = tokenHandler.CreateToken(tokenDescriptor);
                var tokenString = tokenHandler.WriteToken(token);

                return Ok(new {
                    token = tokenString
                });
            }
            catch (WP2InvalidCredentialsException Exception)
            {
                return Unauthorized(new {
                    message = Exception.Message
                });
            }
        }

    }
}
