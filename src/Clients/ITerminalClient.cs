using System;
using Clients.Configuration.Models;
using RestSharp;

namespace Clients.Configuration.Clients
{
    /// <summary>
    /// Интерфейс клиента для сервиса конфигурации терминала
    /// Предоставляет методы для работы с конфигурацией терминала
    /// </summary>
    public interface ITerminalClient
    {
        /// <summary>
        /// Получает конфигурацию терминала по идентификатору группы терминалов и идентификатору терминала
        /// </summary>
        /// <param name="terminalGroupId">Идентификатор группы терминалов</param>
        /// <param name="terminalId">Идентификатор терминала</param>
        /// <returns>Ответ с конфигурацией терминала</returns>
        RestResponse<TerminalDTO> GetTerminal(Guid terminalGroupId, Guid terminalId);
    }
}
