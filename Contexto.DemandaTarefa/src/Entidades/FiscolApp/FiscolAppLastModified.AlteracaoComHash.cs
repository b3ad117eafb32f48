/*
 * Records that information of one TiposInformacoesModificadas kind changed for a user at DataHora,
 * optionally tied to a demand or task and carrying a Hash string.
 */
using System;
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
