/*
 * Two property-only commands, one for a demand and one for a task, that each combine a long key
 * with an optional TiposInformacoesModificadas value.
 */
using Contexto.DemandaTarefa.Tipos;
using InfraEstrutura.Geral;

namespace Dominio.DemandaTarefa.Comandos
{
    public class RemoverLastModifiedExclusaoDemandaComando : Comando
    {
        public long CodigoDemanda { get; set; }
        /// <summary>
        /// Null means no type was set, which is a different state from any enum value.
        /// </summary>
        public TiposInformacoesModificadas? TipoInformacao { get; set; }

    }

    public class RemoverLastModifiedExclusaoTarefaComando : Comando
    {
        public long CodigoTarefa { get; set; }
        public TiposInformacoesModificadas? TipoInformacao { get; set; }

    }
}
