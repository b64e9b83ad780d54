using Newtonsoft.Json;

namespace Clients.Configuration.Models
{
    /// <summary>
    /// Данные плагина
    /// </summary>
    public class PluginConfigDTO
    {
        /// <summary>
        /// Включено ли списание бонусов
        /// </summary>
        [JsonProperty("enabled_bonus_write_off")]
        public bool EnabledBonusWriteOff { get; set; }
        /// <summary>
        /// Включен ли чек-процессор
        /// </summary>
        [JsonProperty("enabled_cheque_processor")]
        public bool EnabledChequeProcessor { get; set; }
        /// <summary>
        /// Страна для работы
        /// </summary>
        [JsonProperty("country")]
        public string? Country { get; set; }
    }
}
