/*
 * Command that pairs a DemandaEdicao with the code of the user saving it.
 */
using Dominio.DemandaTarefa.ObjetoValor;
using InfraEstrutura.Geral;

namespace Dominio.DemandaTarefa.Comandos
{
    public class SalvarDemandaComando : Comando
    {
        public DemandaEdicao Demanda { get; set; }
        public int CodigoUsuario { get; set; }

        /// <summary>
        /// The parameterless constructor leaves Demanda null and CodigoUsuario 0 until they are
        /// assigned.
        /// </summary>
        public SalvarDemandaComando()
        {
        }

        public SalvarDemandaComando(DemandaEdicao demanda, int codigoUsuario)
        {
            Demanda = demanda;
            CodigoUsuario = codigoUsuario;
        }
    }
}
