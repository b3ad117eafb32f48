/*
 * Three property-only commands that share a user code, a date-time, a list of
 * TiposInformacoesModificadas and a single optional value of that type. The demand and task
 * variants add a long key; the user variant has none.
 */
using InfraEstrutura.Geral;
using System;
using Contexto.DemandaTarefa.Tipos;
using System.Collections.Generic;

namespace Dominio.DemandaTarefa.Comandos
{
    public class RemoverLastModifiedDemandaComando : Comando
    {
        public int CodigoUsuario { get; set; }
        public DateTime DataHora { get; set; }
        /// <summary>
        /// The list and the single TipoInformacao are separate properties. Neither is filled in by
        /// default: the list stays null and the nullable value stays null.
        /// </summary>
        public List<TiposInformacoesModificadas> TiposInformacoes { get; set; }
        public TiposInformacoesModificadas? TipoInformacao { get; set; }
        /// <summary>
        /// The key is long here, although the other commands in these files use int codes.
        /// </summary>
        public long CodigoDemanda { get; set; }
    }

    public class RemoverLastModifiedTarefaComando : Comando
    {
        public int CodigoUsuario { get; set; }
        public DateTime DataHora { get; set; }
        public List<TiposInformacoesModificadas> TiposInformacoes { get; set; }
        public TiposInformacoesModificadas? TipoInformacao { get; set; }
        public long CodigoTarefa { get; set; }
    }

    public class RemoverLastModifiedUsuarioComando : Comando
    {
        public int CodigoUsuario { get; set; }
        public DateTime DataHora { get; set; }
        public List<TiposInformacoesModificadas> TiposInformacoes { get; set; }
        public TiposInformacoesModificadas? TipoInformacao { get; set; }
    }
}
