/*
 * Builds the select-list options for the alarm status filter: all, pending and handled. Their
 * texts are localized resources, and each value is the FiltroStatusAlarmesVeiculos member's
 * integer as a string, so a posted selection converts back to that enum.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using Dominio.VeiculosGenerico.Enumeradores;
using Dominio.VeiculosGenerico.ObjetoValor;
using StatusAlarme = Dominio.VeiculosGenerico.Enumeradores.FiltroStatusAlarmesVeiculos;

namespace Area.VeiculosGenerico.Helpers
{
    public static class GerarListaDeEnumeradores
    {
        public static List<ItemSelecionavel> ListaFiltroStatusAlarmesVeiculos()
        {
            return new List<ItemSelecionavel>
            {
                new ItemSelecionavel{ Text = Resources.VeiculosGenerico.Todos, Value = ((int)StatusAlarme.Ambos).ToString()},
                new ItemSelecionavel{ Text = Resources.VeiculosGenerico.AlarmesPendentes, Value = ((int)StatusAlarme.Pendentes).ToString ()},
                new ItemSelecionavel{ Text = Resources.VeiculosGenerico.AlarmesTratados, Value = ((int)StatusAlarme.Tratados).ToString()}
            };
        }
    }
}
