using Newtonsoft.Json;

namespace Clients.Configuration.Models
{
    /// <summary>
    /// Представляет конфигурацию кэшбэка
    /// </summary>
    public class MtsCashbackConfigDTO
    {
        // включено ли задание
        [JsonProperty("enabled")]
        public bool Enabled { get; set; }

        /// <summary>
        /// URL сервера
        /// </summary>
        [JsonProperty("server")]
        public string? Server { get; set; }

        /// <summary>
        /// Маркер авторизации
        /// </summary>
        [JsonProperty("authorization_token")]
        public string? AuthorizationToken { get; set; }
    }
}
