/*
 * Sets up services and the request pipeline for a host that serves both Razor Pages and API
 * controllers. ConfigureServices binds the AuthOptions section and registers the database, API and
 * HTTP-client singletons. It then adds a policy scheme that forwards each request to cookie or JWT
 * validation. Configure runs static files, routing, authentication, authorization and endpoints in
 * that order. Controllers and pages both serialize JSON with Newtonsoft.
 */
using System.Linq;
using System.Security.Claims;
using System.Text;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.IdentityModel.Tokens;
using Microsoft.Net.Http.Headers;
using WebPortal.Services;
using WebPortal.Types;
using WebPortal.UI.Attributes;
using WebPortal.UI.Filters;
using WebPortal.UI.Services;

namespace WebPortal.UI
{
    /// <summary>
    /// Pages sign in with a cookie, API callers with a JWT bearer token (Auth:Jwt:Secret, at least
    /// 32 bytes); the request's Authorization header picks the scheme.
    /// </summary>
    public class Startup
    {
        /// <summary>
        /// The policy scheme is registered under this name and also made the default, so every
        /// authenticate call passes through its selector first.
        /// </summary>
        private const string CookieOrJwt = "CookieOrJwt";

        public Startup(IConfiguration configuration_)
        {
            Configuration = configuration_;
        }

        public IConfiguration Configuration { get; }

        public void ConfigureServices(IServiceCollection services)
        {
            services.Configure<AuthOptions>(Configuration.GetSection(AuthOptions.SectionName));

            // Singletons: the hosted AppConfigurationService takes ApiService at start.
            services.AddSingleton(sp => new ApiDatabase(sp.GetRequiredService<IConfiguration>().GetSection("ApiDb")));
            // One ApiService instance is shared by all requests and by any singleton that depends
            // on it.
            services.AddSingleton<ApiService>();
            services.AddSingleton<ILorvolixClientConfiguration>(new LorvolixClientConfiguration());
            // A typed client whose base address is read from the configuration singleton each time
            // the client is created.
            services.AddHttpClient<LorvolixHttpClient>((sp, http) => http.BaseAddress = sp.GetRequiredService<ILorvolixClientConfiguration>().BaseAddress);
            services.AddHttpContextAccessor();
            // Resolved fresh on each injection from the current HttpContext. Outside a request
            // there is no context, so this yields null.
            services.AddTransient<ClaimsPrincipal>(sp => sp.GetRequiredService<IHttpContextAccessor>().HttpContext?.User);

            // Selector examples: "Bearer abc" goes to JwtBearer. "bearer abc" goes to cookies,
            // because StartsWith is case-sensitive. A missing header gives null, and null == true
            // is false, so it also goes to cookies.
            services.AddAuthentication(CookieOrJwt)
                .AddPolicyScheme(CookieOrJwt, CookieOrJwt, o => o.ForwardDefaultSelector = ctx =>
                    ctx.Request.Headers[HeaderNames.Authorization].FirstOrDefault()?.StartsWith("Bearer ") == true
                        ? JwtBearerDefaults.AuthenticationScheme
                        : CookieAuthenticationDefaults.AuthenticationScheme)
                .AddCookie(o =>
                {
                    o.LoginPath = eActionName.Logout;
                    o.LogoutPath = "/auth/logout";
                })
                .AddJwtBearer(o => o.TokenValidationParameters = new TokenValidationParameters
                {
                    IssuerSigningKey = new SymmetricSecurityKey(Encoding.ASCII.GetBytes(Configuration["Auth:Jwt:Secret"])),
                    ValidateIssuer = false,
                    ValidateAudience = false,
                });

            // TryAddEnumerable skips this registration if the same implementation type is already
            // listed, so the provider is never added twice.
            services.TryAddEnumerable(ServiceDescriptor.Singleton<IFilterProvider, SkipAntiForgeryForJwtFilterProvider>());
            // Exceptions thrown by any controller action pass through this filter, not through
            // Razor Pages.
            services.AddControllers(o => o.Filters.Add<ControllerExceptionFilter>())
                .AddNewtonsoftJson();
            services.AddRazorPages(o =>
                {
                    // Every page under /portal needs a signed-in user. The next line then exempts
                    // the login page from that rule.
                    o.Conventions.AuthorizeFolder("/portal");
                    o.Conventions.AllowAnonymousToPage("/auth/login");
                })
                .AddMvcOptions(o => o.ModelMetadataDetailsProviders.Add(new AdditionalMetadataValuesProvider()))
                .AddNewtonsoftJson();
        }

        public void Configure(IApplicationBuilder app)
        {
            // Static files are served before authentication runs, so they need no sign-in.
            app.UseStaticFiles();
            // Routing must come before authentication and authorization so that authorization can
            // read the matched endpoint's metadata.
            app.UseRouting();
            app.UseAuthentication();
            app.UseAuthorization();
            app.UseEndpoints(endpoints =>
            {
                endpoints.MapControllers();
                endpoints.MapRazorPages();
            });
        }
    }
}
