/*
 * Carries support data for a screen; each location, service and team entry is typed as object, so
 * its shape is set by whoever fills it, while the neighborhood access hierarchy is a typed
 * sequence.
 */
using Contexto.DemandaTarefa.ObjetoValor.ControleAcesso;
using System.Collections.Generic;

namespace Dominio.DemandaTarefa.ObjetoValor
{
    public class DadosApoio
    {
        public object MacroSetor { get; set; }
        public object Regiao { get; set; }
        public object Setor { get; set; }
        public object Bairro { get; set; }
        public object TipoServico { get; set; }
        public object Equipe { get; set; }
        public object BairroEquipe { get; set; }
        public IEnumerable<NivelAcessoBairro> HierarquiaBairros { get; set; }
    }
}
