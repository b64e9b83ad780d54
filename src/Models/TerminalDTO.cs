using Newtonsoft.Json;

namespace Clients.Configuration.Models
{
    /// <summary>
    /// DTO- модель для передачи данных терминала
    /// </summary>
    public class TerminalDTO
    {
        /// <summary>
        /// Missing or null "config" in the response leaves this null.
        /// </summary>
        [JsonProperty("config")]
        public TerminalConfigDTO? Config { get; set; }
    }
}
