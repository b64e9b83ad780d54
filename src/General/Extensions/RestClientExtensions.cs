using System;
using LazyCache;
using RestSharp;
using Serilog;

namespace Clients.General.Extensions
{
    /// <summary>
    /// Расширения клиента RestSharp
    /// </summary>
    public static class RestClientExtensions
    {
        /// <summary>
        /// Выполняет запрос и кэширует успешный ответ на заданное время
        /// </summary>
        /// <param name="client">Клиент, выполняющий запрос</param>
        /// <param name="request">Запрос; адрес запроса служит ключом кэша</param>
        /// <param name="logger">Логгер для неуспешных запросов</param>
        /// <param name="appCache">Кэш ответов</param>
        /// <param name="cacheDuration">Время хранения ответа в кэше</param>
        /// <returns>Ответ из кэша или от сервера</returns>
        public static RestResponse<T> CachedExecute<T>(
            this RestClient client,
            RestRequest request,
            ILogger logger,
            IAppCache appCache,
            TimeSpan cacheDuration)
        {
            var key = client.BuildUri(request).ToString();
            var response = appCache.GetOrAdd(
                key,
                () => client.Execute<T>(request),
                DateTimeOffset.Now.Add(cacheDuration));
            if (!response.IsSuccessful)
            {
                // A failure is not kept, so the next call asks the server again.
                appCache.Remove(key);
                logger.Error(response.ErrorException, "Request {Uri} failed with {StatusCode}", key, response.StatusCode);
            }
            return response;
        }
    }
}
