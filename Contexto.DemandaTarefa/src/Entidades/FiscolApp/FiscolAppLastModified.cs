/*
 * Records that information of one TiposInformacoesModificadas kind changed for CodigoUsuario at
 * DataHora. It may be tied to a Demanda or a Tarefa and carries a Hash string.
 * FiscolAppLastModifiedMap maps it to FISCOLAPP_LAST_MODIFIED.
 */
using System;
using Contexto.DemandaTarefa.Mapping.FiscolApp;
using Contexto.DemandaTarefa.Tipos;

namespace Contexto.DemandaTarefa.Entidades.FiscolApp
{
    public class FiscolAppLastModified
    {
        public int Codigo { get; set; }
        public int CodigoUsuario { get; set; }
        public DateTime DataHora { get; set; }
        public TiposInformacoesModificadas TipoInformacao { get; set; }
        public int? CodigoDemanda { get; set; }
        public int? CodigoTarefa { get; set; }
        public string Hash { get; set; }
    }
}
