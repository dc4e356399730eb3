/*
 * Generic page envelope that Newtonsoft.Json writes as count, skip and result; Result starts as an
 * empty array.
 */
using Newtonsoft.Json;

namespace WebPortal.Types
{
    public class PagedResponse<T>
    {
        [JsonProperty("count")]
        public int Count { get; set; }

        [JsonProperty("skip")]
        public int Skip { get; set; }

        [JsonProperty("result")]
        public T[] Result { get; set; } = new T[0];
    }
}
