using Newtonsoft.Json;

namespace Clients.Configuration.Models
{
    /// <summary>
    /// DTO модель конфигурации терминала
    /// </summary>
    public class TerminalConfigDTO
    {
        /// <summary>
        /// Данные плагина
        /// </summary>
        [JsonProperty("plugin")]
        public PluginConfigDTO? Plugin { get; set; }

        /// <summary>
        /// Данные Сейлплея
        /// </summary>
        [JsonProperty("sailplay")]
        public SailplayConfigDTO? Sailplay { get; set; }

        /// <summary>
        /// Данные кэш-бэка
        /// </summary>
        [JsonProperty("mts_cashback")]
        public MtsCashbackConfigDTO? MtsCashback { get; set; }


        /// <summary>
        /// Данные премиальных предложений
        /// </summary>
        [JsonProperty("mts_premium")]
        public MtsPremiumConfigDTO? MtsPremium { get; set; }
    }
}
