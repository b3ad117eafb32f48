/*
 * Holds the alarm codes and the treatment data (status, justification code, observation and user)
 * applied to every listed alarm. The treat handler copies the same-named properties onto each
 * alarm. EditarAlarmeComando builds on this class for edits that clone the alarm instead.
 */
using System.Collections.Generic;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Comando;

namespace Dominio.VeiculosGenerico.Especificacao.Comandos
{
    public class TratarAlarmeComando : Comando
    {
        #region Propriedades

        public List<int> Codigos { get; set; }
        public int? CodigoJustificativaTabVertical { get; set; }
        public string Observacao { get; set; }
        public string Status { get; set; }
        public int CodigoUsuario { get; set; }
        #endregion

        #region Construtor

        public TratarAlarmeComando(List<int> codigosAlarme, string status, int? codigoJustificativa, string observacao, int codigoUsuario)
        {
            Codigos = codigosAlarme;
            CodigoJustificativaTabVertical = codigoJustificativa;
            Status = status;
            Observacao = observacao;
            CodigoUsuario = codigoUsuario;
        }

        #endregion
    }
}
