/*
 * Links a parent group and record to a child group and physical record inside a
 * VinculacaoAgrupamento, with a string Apagado flag and an optional unlink date.
 */
using System;

namespace Contexto.DemandaTarefa.Entidades.TabelasVerticais
{
    public class VinculacaoRegistro
    {
        public int Codigo { get; set; }

        public int CodigoGrupoPai { get; set; }
        public int CodigoGrupoFilho { get; set; }

        public int CodigoRegistroPai { get; set; }
        public int CodigoRegistroFisico { get; set; }

        public string Apagado { get; set; }

        public int CodigoVinculacaoAgrupamento { get; set; }

        /// <summary>
        /// A null value means no unlink date is set for this link.
        /// </summary>
        public DateTime? DataDesvinculacao { get; set; }

        public virtual VinculacaoAgrupamento VinculacaoAgrupamento { get; set; }

        public VinculacaoRegistro()
        {
        }
    }
}
