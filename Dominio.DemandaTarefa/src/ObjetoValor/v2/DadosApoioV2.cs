/*
 * Groups reference data for a response. Most sets are typed as object, so any shape can be
 * assigned. HierarquiaBairros is a typed sequence of NivelAcessoBairro, and Medidas is a sequence
 * of objects.
 */
using Contexto.DemandaTarefa.ObjetoValor.ControleAcesso;
using System.Collections.Generic;

namespace Dominio.DemandaTarefa.ObjetoValor.v2
{
    public class DadosApoioV2
    {
        public object MacroSetor { get; set; }
        public object Regiao { get; set; }
        public object Setor { get; set; }
        public object Bairro { get; set; }
        public object TipoServico { get; set; }
        public object Equipe { get; set; }
        public object BairroEquipe { get; set; }

        public IEnumerable<NivelAcessoBairro> HierarquiaBairros { get; set; }
        public IEnumerable<object> Medidas { get; set; }
    }
}
