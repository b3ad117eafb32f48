/*
 * Wraps a DispositivoEdicao as a command, together with a GeradorIdentificador that neither
 * constructor sets.
 */
using Dominio.Terminais.ObjetoValor;
using InfraEstrutura.Geral;

namespace Dominio.Terminais.Comandos
{
    public class SalvarDispositivoComando : Comando
    {
        public SalvarDispositivoComando()
        { }

        public SalvarDispositivoComando(DispositivoEdicao dispositivo)
        {
            this.Dispositivo = dispositivo;
        }

        public DispositivoEdicao Dispositivo { get; set; }

        /// <summary>
        /// Keeps its default value until it is assigned through the setter.
        /// </summary>
        public MetodoGeradorIdentificador GeradorIdentificador { get; set; }
    }
}
