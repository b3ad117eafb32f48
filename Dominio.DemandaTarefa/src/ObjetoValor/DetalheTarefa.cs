/*
 * Extends a task entry with display strings read from its Tarefa and its FotoTarefas, plus names
 * for fiscal, sector and service type. The task's start and end times print as dd/MM/yyyy and
 * HH:mm, with underscore masks when absent. The photo date and time come from the first photo and
 * are blank when there is none. Tarefa and FotoTarefas must be set before any of these getters is
 * read.
 */
using System;
using System.Linq;
using Contexto.DemandaTarefa.Entidades;

namespace Dominio.DemandaTarefa.ObjetoValor
{
    public class DetalheTarefa : TarefaApontamento
    {
        /// <summary>
        /// DataHoraInicio serves as the opening time here and DataHoraFim below as the closing
        /// time.
        /// </summary>
        public string DataAberturaDisplay
        {
            get
            {
                return Tarefa.DataHoraInicio != null ?
                    Tarefa.DataHoraInicio.Value.Date.ToString("dd/MM/yyyy") :
                    "__/__/____";
            }
        }
        public string HoraAberturaDisplay
        {
            get
            {
                return Tarefa.DataHoraInicio != null ?
                    Tarefa.DataHoraInicio.Value.ToString("HH:mm") :
                    "__:__";
            }
        }
        public string DataFechamentoDisplay
        {
            get
            {
                return Tarefa.DataHoraFim != null ?
                    Tarefa.DataHoraFim.Value.Date.ToString("dd/MM/yyyy") :
                    "__/__/____";
            }
        }
        public string HoraFechamentoDisplay
        {
            get
            {
                return Tarefa.DataHoraFim != null ?
                    Tarefa.DataHoraFim.Value.ToString("HH:mm") :
                    "__:__";
            }
        }
        /// <summary>
        /// Only the first photo counts: with photos at 8:10 and 9:30 in that order, HoraFotoDisplay
        /// shows "08:10". An empty collection gives an empty string rather than an underscore mask.
        /// </summary>
        public string DataFotoDisplay
        {
            get
            {
                return FotoTarefas.Count() > 0 ?
                    FotoTarefas.FirstOrDefault().Data.Date.ToString("dd/MM/yyyy") :
                    "";
            }
        }
        public string HoraFotoDisplay
        {
            get
            {
                return FotoTarefas.Count() > 0 ?
                    FotoTarefas.FirstOrDefault().Data.ToString("HH:mm") :
                    "";
            }
        }
        public string Fiscal { get; set; }
        public string Setor { get; set; }
        public string TipoServico { get; set; }
        /// <summary>
        /// Returns "Devolvida" whatever the task's state.
        /// </summary>
        public string StatusDisplay { get { return "Devolvida"; } }
    }
}
