using Newtonsoft.Json;

namespace Clients.Configuration.Models
{
    /// <summary>
    /// Сейлплей
    /// </summary>
    public class SailplayConfigDTO
    {
        /// <summary>
        /// URL сервера
        /// </summary>
        [JsonProperty("server")]
        public string? Server { get; set; }


        /// <summary>
        /// Применяется в sailplay
        /// </summary>
        [JsonProperty("store_department_key")]
        public int StoreDepartmentKey { get; set; }

        /// <summary>
        /// Применяется в sailplay
        /// </summary>
        [JsonProperty("store_department_id")]
        public int StoreDepartmentId { get; set; }

        /// <summary>
        /// PIN код перепродавца в сейлплей
        /// </summary>
        [JsonProperty("pin_code")]
        public int PinCode { get; set; }
    }
}
