using System;
using Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta.Enumeradores;

namespace Dominio.DemandaTarefa.ObjetoValor
{
    /// <summary>
    /// A staff member added to a request, with the time they were added and, if they were removed,
    /// the time of removal.
    /// </summary>
    public class ColaboradoresRelatorioDemanda
    {
        #region Informações Colaborar E demandaTarefaColaboarador

        /// <summary>
        /// Código do Colaborador
        /// </summary>
        public int Codigo { get; set; }
        /// <summary>
        /// Código da Demanda
        /// </summary>
        public int CodigoDemanda { get; set; }
        /// <summary>
        /// Matricula do Colaborador
        /// </summary>
        public string Matricula { get; set; }
        /// <summary>
        /// Nome do Colaborador
        /// </summary>
        public string Nome { get; set; }
        /// <summary>
        /// Data e hora em que o Colaborador foi adicionado
        /// </summary>
        public DateTime DataHora { get; set; }
        /// <summary>
        /// Tipo da Ação (COLABORADOR EXCLUIDO, COLABORADOR ADICIONADO)
        /// </summary>
        public TipoAcoesColadorador Tipo { get; set; }
        /// <summary>
        /// Data e Hora com que o Colaborador foi excluido (quando o mesmo for excluido)
        /// </summary>
        public DateTime? DataHoraExlusao { get; set; }
        /// <summary>
        /// Data com hora formatado.
        /// <para>Exemplo: 01/11/16 - 00h00m</para>
        /// </summary>
        public string DataFormatada
        {
            get
            {
                // Example: 01/11/2016 09:30 gives "01/11/16 - 09h30". DataHora is not nullable, so
                // an unset value prints 01/01/01 - 00h00.
                return string.Format("{0:dd/MM/yy} - {0:HH}h{0:mm}", DataHora);
            }
        }
        /// <summary>
        /// Usuário que realizou a ação.
        /// <para>Exemplo de formatação: Nome do Colaborador (Removido às 01/11/16 - 00h00m)</para>
        /// </summary>
        public string Colaborador
        {
            get
            {
                // The removal time is appended only when a removal time exists. The Tipo field is
                // not checked, so the removal time alone decides the text. Example: "Ana (Removido
                // às 02/11/16 - 10h00)". A null Nome leaves just the parenthesised part.
                if (DataHoraExlusao.HasValue)
                    return Nome + " (Removido às " + string.Format("{0:dd/MM/yy} - {0:HH}h{0:mm}", DataHoraExlusao.Value) + ")";
                else
                    return Nome;
            }
        }

        #endregion
    }
}
