/*
 * Hosted service that, when enabled, first checks the database connection and then starts one
 * Puller per valid puller configuration, each on its own task, and waits for all of them. Each
 * configuration is copied, has a zero PackSize or Interval filled from the global values, and is
 * accepted only in one of three shapes. An invalid puller configuration is logged and skipped. A
 * failed connection check throws out of ExecuteAsync before any puller starts.
 */
using Allabex.Esmv.Client.Configuration;
using Allabex.Esmv.Client.HealthChecks;
using Microsoft.Extensions.Options;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using System.Threading;
using System.Threading.Tasks;
using System;
using System.Linq;
using System.Collections.Generic;
using Microsoft.Extensions.Diagnostics.HealthChecks;
using Allabex.Webservice.Lib;
using Allabex.DbClient.Configuration;
using Allabex.Webservice.Lib.Extensions;
using Allabex.Core.Data;

namespace Allabex.Esmv.Client.Services
{
    public class PullerBackgroundService : BackgroundService
    {
        private readonly ILogger<PullerBackgroundService> m_logger;
        private readonly EsmvConfiguration m_configuration;
        private readonly EsmvPullerHealthCheck m_pullerHealthCheck;
        /// <summary>
        /// Invoked once per accepted configuration, so each puller gets its own instance; Puller
        /// keeps per-run state in its fields.
        /// </summary>
        private readonly Func<Puller> m_pullerFactory;
        private readonly DbAdapter m_dbAdapter;
        private readonly SqlClientSettings m_sqlClientSettings;

        public PullerBackgroundService(
            ILogger<PullerBackgroundService> logger,
            IOptions<EsmvConfiguration> configuration, 
            EsmvPullerHealthCheck pullerHealthCheck,
            Func<Puller> pullerFactory,
            DbAdapter dbAdapter,
            Func<string, SqlClientSettings> sqlSettingsFactory)
        {
            m_logger = logger;
            m_pullerHealthCheck = pullerHealthCheck;
            m_pullerFactory = pullerFactory;
            m_dbAdapter = dbAdapter;
            m_sqlClientSettings = sqlSettingsFactory.GetSqlSettings(string.Empty);
            m_configuration = configuration.Value;
        }

        protected override async Task ExecuteAsync(CancellationToken stoppingToken)
        {
            // A null configuration or one with Enabled not set to true returns at once, starting
            // nothing and leaving the health status unchanged.
            if (m_configuration?.Enabled != true)
                return;

            if (m_configuration.Pullers == null || m_configuration.Pullers.Length < 1)
            {
                m_logger.LogError("[ESMV] Для корректной работы необходимо указать хотя бы 1 пуллер");
                return;
            }

            // This check runs outside the try below, so a connection failure propagates without
            // this method setting the health check to Unhealthy.
            await ThrowIfConnectionError(stoppingToken);

            m_logger.LogInformation("[ESMV] Сервис опроса очереди ЕСМВ запущен");
            try
            {
                List<Task> tasks = new List<Task>();
                foreach (PullerConfiguration pullerConfiguration in m_configuration.Pullers)
                {
                    PullerConfiguration? resolvedConfiguration = ValidateAndResolve(pullerConfiguration, m_configuration, out string reason);
                    if (resolvedConfiguration == null)
                    {
                        m_logger.LogError("[ESMV] Не корректные корректные параметры запуска pull'ера (секция в конфигурации Esmv-Pullers): {0}", reason);
                        continue;
                    }

                    Puller puller = m_pullerFactory.Invoke();
                    puller.Initialize(resolvedConfiguration, m_configuration);
                    // Task.Run schedules each StartAsync on the thread pool. The token passed to
                    // Task.Run only matters if cancellation is requested before the delegate
                    // starts.
                    tasks.Add(Task.Run(async () => await puller.StartAsync(stoppingToken), stoppingToken));
                }

                // Completes only after every puller loop has ended. If every configuration was
                // rejected, the list is empty and this completes at once.
                await Task.WhenAll(tasks);
            }
            catch (Exception ex) when (!stoppingToken.IsCancellationRequested)
            {
                // The exception is rethrown after the status is marked Unhealthy, so the host
                // still sees the failure.
                m_pullerHealthCheck.HealthStatus = HealthStatus.Unhealthy;
                m_logger.LogError(ex, "[ESMV] Сервис опроса очереди ЕСМВ остановлен в связи с ошибкой");
                throw;
            }
        }

        private async Task ThrowIfConnectionError(CancellationToken stoppingToken)
        {
            CommandArguments commandArguments = new CommandArguments(new DataSource(m_sqlClientSettings.ConnectionSettings));
            // A non-empty Item2 of the check result is treated as the connection error text and
            // thrown; an empty or null one means the connection is usable.
            string? message = (await m_dbAdapter.CheckConnectionAsync(commandArguments, false, stoppingToken)).Item2;
            
            if (string.IsNullOrEmpty(message))
                return;
            
            throw new Exception(message);
        }

        /// <summary>
        /// Works on a copy, so the bound options object is never changed.
        /// </summary>
        private static PullerConfiguration? ValidateAndResolve(PullerConfiguration pullerConfiguration, EsmvConfiguration esmvConfiguration, out string reason)
        {
            PullerConfiguration copy = Copy(pullerConfiguration);

            // valid fill package size
            if (copy.PackSize == 0) 
                copy.PackSize = esmvConfiguration.PackSize > 0 ? esmvConfiguration.PackSize : 1;

            // valid fill interval
            if (copy.Interval == 0) 
                copy.Interval = esmvConfiguration.Interval;

            // SystemId comes from the global settings and is required in all three accepted
            // shapes.
            bool containsSystemId = !string.IsNullOrEmpty(esmvConfiguration.SystemId);
            // Sender ids count as present only if at least one entry is non-empty; a list of
            // blanks counts as absent.
            bool containsSenderIds = pullerConfiguration.SenderIds != null && pullerConfiguration.SenderIds.Any(s => !string.IsNullOrEmpty(s));
            bool containsDocumentType = !string.IsNullOrEmpty(copy.DocumentType);
            bool containsQueue = !string.IsNullOrEmpty(copy.Queue);

            reason = string.Empty;

            // The accepted shapes are SystemId alone, SystemId with senders and a document type
            // but no queue, or SystemId with a queue alone. Every other combination is rejected,
            // for example a queue together with a document type.
            if (containsSystemId && !containsSenderIds && !containsDocumentType && !containsQueue)
                return copy;

            if (containsSystemId && containsSenderIds && containsDocumentType && !containsQueue)
                return copy;

            if (containsSystemId && !containsSenderIds && !containsDocumentType && containsQueue)
                return copy;

            reason = $"Не корректная конфигурация настроек pull'ера {pullerConfiguration.Name}";
            return null;
        }

        /// <summary>
        /// A shallow copy: the SenderIds array is shared with the original.
        /// </summary>
        private static PullerConfiguration Copy(PullerConfiguration configuration)
        {
            return new PullerConfiguration()
            {
                Name = configuration.Name,
                Interval = configuration.Interval,
                PackSize = configuration.PackSize,
                DocumentType = configuration.DocumentType,
                Queue = configuration.Queue,
                SenderIds = configuration.SenderIds
            };
        }
    }
}
