/*
 * Command that attaches a Status value to a session identified by its integer code. Both are
 * stored as given.
 */
using Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta;
using InfraEstrutura.Geral;

namespace Dominio.DemandaTarefa.Comandos
{
    public class RegistrarFiscolAppStatusComando : Comando
    {
        public RegistrarFiscolAppStatusComando(Status status, int codigoSessao)
        {
            Status = status;
            CodigoSessao = codigoSessao;
        }

        public Status Status { get; set; }

        public int CodigoSessao { get; set; }
    }
}
