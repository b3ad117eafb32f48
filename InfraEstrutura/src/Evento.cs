/*
 * Serializes an alarm's FCV code, status and alarm count into a JSON object string.
 */
using Newtonsoft.Json;

namespace InfraEstrutura
{
    public static class Evento
    {
        public static string Alarme(int codigoFCV, string status, int qtdAlarmesFCV)
        {
            return JsonConvert.SerializeObject(new { CodigoFCV = codigoFCV, Status = status, QtdAlarmesFCV = qtdAlarmesFCV });
        }

    }
}
