/*
 * Packages an AgendaRota value that holds the agenda to be saved for a route. The only constructor
 * requires it, and the property can still be replaced afterwards.
 */
#region Imports

using Dominio.EditorRotas.ObjetoValor;
using InfraEstrutura.Geral;

#endregion Imports

namespace Dominio.EditorRotas.Comandos
{
    /// <summary>
    /// Comando responsável por salvar as agendas da rota.
    /// </summary>
    public class SalvarAgendaRotaComando : Comando
    {
        #region Propriedades

        public AgendaRota Agenda { get; set; }

        #endregion Propriedades

        #region Construtores

        public SalvarAgendaRotaComando(AgendaRota agenda)
        {
            Agenda = agenda;
        }

        #endregion Construtores
    }
}
