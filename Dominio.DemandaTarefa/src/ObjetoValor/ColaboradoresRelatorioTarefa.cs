using System;
using Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta.Enumeradores;

namespace Dominio.DemandaTarefa.ObjetoValor
{
    /// <summary>
    /// A staff member added to a work task. It follows the same rules as the request version, but
    /// is keyed by CodigoTarefa.
    /// </summary>
    public class ColaboradoresRelatorioTarefa
    {
        #region Informações Colaborar E tarefaColaboarador

        /// <summary>
        /// Código do Colaborador
        /// </summary>
        public int Codigo { get; set; }
        /// <summary>
        /// Código da Tarefa
        /// </summary>
        public int CodigoTarefa { get; set; }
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
                // Example: 01/11/2016 09:30 gives "01/11/16 - 09h30". An unset DataHora prints
                // 01/01/01 - 00h00.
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
                // Only DataHoraExlusao decides the suffix. When it is set, the text reads "Nome
                // (Removido às dd/MM/yy - HHhmm)". Otherwise it is the plain name.
                if (DataHoraExlusao.HasValue)
                    return Nome + " (Removido às " + string.Format("{0:dd/MM/yy} - {0:HH}h{0:mm}", DataHoraExlusao.Value) + ")";
                else
                    return Nome;
            }
        }

        #endregion
    }
}
