using System;
using InfraEstrutura.Geral;

namespace InfraEstrutura
{
    /// <summary>
    /// Error(ex) sobre um ILogger, como chamam os manipuladores de comando pela sua propriedade
    /// Logger: registra pelo ILogger dado ou, quando nenhum foi atribuído, pelo Logger estático.
    /// </summary>
    public static class LoggerExtensao
    {
        public static void Error(this ILogger logger, Exception exception)
        {
            if (logger != null)
                logger.LogError(exception);
            else
                Logger.Error(exception);
        }
    }
}
