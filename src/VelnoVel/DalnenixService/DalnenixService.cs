/*
 * Hosted background service that only logs a start message when the host runs it and, through a
 * cancellation callback, a stop message when shutdown is signalled.
 */
namespace App.VelnoVel.DalnenixService
{
    public class DalnenixService : BackgroundService
    {
        private readonly ILogger<DalnenixService> _logger;

        public DalnenixService(ILogger<DalnenixService> logger){
            _logger = logger;
        }

        protected override Task ExecuteAsync(CancellationToken stoppingToken){
            _logger.LogInformation("Serviço VelnoVel iniciado");
            stoppingToken.Register(() => _logger.LogInformation("Serviço VelnoVel parado"));
            return Task.CompletedTask;
        }
    }
}
