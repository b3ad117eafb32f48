using System;
using System.Collections.Generic;
using Contexto.DemandaTarefa.Entidades;

namespace Dominio.DemandaTarefa.ObjetoValor
{
    /// <summary>
    /// Histórico de alterações na demanda/tarefa
    /// </summary>
    public class HistoricoAlteracoesDemandaTarefa
    {
        /// <summary>
        /// Código da Demanda
        /// </summary>
        public int? CodigoDemanda { get; set; }
        /// <summary>
        /// Código da Tarefa
        /// </summary>
        public int? CodigoTarefa { get; set; }
        /// <summary>
        /// Código do Histórico da demanda/tarefa
        /// </summary>
        public int CodigoDemandaTarefaLog { get; set; }
        /// <summary>
        /// Data da alteração
        /// </summary>
        public DateTime Data { get; set; }
        /// <summary>
        /// Nome do usuário que realizou a alteração
        /// </summary>
        public string NomeUsuario { get; set; }
        /// <summary>
        /// Foi encontrado o motivo textual
        /// </summary>
        public string MotivoAlteracoes { get; set; }
        /// <summary>
        /// Detalhes de alterações da demnada/tarefa
        /// </summary>
        public IEnumerable<DemandaTarefaLogAlteracoesDetalhes> Alteracoes { get; set; }
    }
}
