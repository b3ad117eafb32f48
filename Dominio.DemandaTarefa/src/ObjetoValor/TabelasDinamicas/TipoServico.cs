/*
 * Holds a service type's code, description and group code, with a sequence of SubTipoServico items
 * that stays null until assigned.
 */
using System.Collections.Generic;

namespace Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas
{
    public class TipoServico
    {
        public int CodigoGrupo { get; set; }
        public int Codigo { get; set; }
        public string Descricao { get; set; }

        public IEnumerable<SubTipoServico> SubTipoServico { get; set; }
      
    }
}
