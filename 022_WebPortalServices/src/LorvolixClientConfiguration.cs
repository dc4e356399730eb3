using System;

namespace WebPortal.Services
{
    /// <summary>
    /// Settable form of the LORVOLIX endpoint settings.
    /// </summary>
    public class LorvolixClientConfiguration : ILorvolixClientConfiguration
    {
        public Uri BaseAddress { get; set; }
    }
}
