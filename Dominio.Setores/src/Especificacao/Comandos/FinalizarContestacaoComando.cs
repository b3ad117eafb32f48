/*
 * Carries the request to close a contestation with a caller-chosen StatusContestacao, together
 * with the company, the acting user and an observation. The constructor only copies its arguments.
 */
using Contexto.Setores.Tipos;
using InfraEstrutura.Geral;
using System;

namespace Dominio.Setores.Especificacao.Comandos
{
    public class FinalizarContestacaoComando : Comando
    {
        public int CodigoContestacao { get; set; }
        /// <summary>
        /// Any StatusContestacao value is accepted here; nothing limits which one.
        /// </summary>
        public StatusContestacao Status { get; set; }
        public int CodigoEmpresa { get; set; }
        public int CodigoUsuario { get; set; }
        public String Observacao { get; set; }

        public FinalizarContestacaoComando(int codigoContestacao, int codigoEmpresa, StatusContestacao status, int codigoUsuario, string observacao)
        {
            CodigoContestacao = codigoContestacao;
            Status = status;
            CodigoEmpresa = codigoEmpresa;
            CodigoUsuario = codigoUsuario;
            Observacao = observacao;
        }
    }
}
