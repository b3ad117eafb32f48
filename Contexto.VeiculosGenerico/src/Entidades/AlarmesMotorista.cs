/*
 * Serializable record that ties an alarm code to a line code, a company code, and a driver's
 * description and identifier.
 */
using System;
namespace Contexto.VeiculosGenerico.Entidades
{
    [Serializable]
    public class AlarmesMotorista
    {
        public int CodigoAlarme { get; set; }
        public int CodigoLinha { get; set; }
        public int CodigoEmpresa { get; set; }
        public string DescricaoMotorista { get; set; }
        public string IdentificadorMotorista { get; set; }
    }
}
