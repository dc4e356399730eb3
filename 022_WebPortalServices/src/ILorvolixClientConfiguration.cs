using System;

namespace WebPortal.Services
{
    public interface ILorvolixClientConfiguration
    {
        /// <summary>
        /// Base for the relative endpoint paths that LorvolixHttpClient posts to.
        /// </summary>
        Uri BaseAddress { get; }
    }
}
