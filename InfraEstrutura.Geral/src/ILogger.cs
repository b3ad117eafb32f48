/*
 * Logs exceptions, informational text tagged with any enum value, and warnings with an optional
 * source.
 */
using System;

namespace InfraEstrutura.Geral
{
    public interface ILogger
    {
        void LogError(Exception exception);

        void LogInfo(string informacao, Enum info);

        void LoginfoLog(string informacao, Enum info);

        void LogWarning(string informacao, string source = null);
    }
}
