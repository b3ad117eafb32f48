/*
 * Command that names the demand to delete by its integer code and carries no other data.
 */
using InfraEstrutura.Geral;

namespace Dominio.DemandaTarefa.Comandos
{
    public class ExcluirDemandaComando : Comando
    {
        public ExcluirDemandaComando(int codigoDemanda)
        {
            CodigoDemanda = codigoDemanda;
        }
        public int CodigoDemanda { get; set; }
    }
}
