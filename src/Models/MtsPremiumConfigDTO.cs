using Newtonsoft.Json;

namespace Clients.Configuration.Models
{
    /// <summary>
    /// Представляет параметры конфигурации премиальных предложений
    /// </summary>
    public class MtsPremiumConfigDTO
    {
        // включено ли задание
        [JsonProperty("enabled")]
        public bool Enabled { get; set; }

    }
}
