/*
 * Links a parent group and record (CodigoGrupoPai, CodigoRegistroPai) to a child group
 * (CodigoGrupoFilho) and a CodigoRegistroFisico. Each link belongs to one VinculacaoAgrupamento
 * and may carry a DataDesvinculacao.
 */
using System;
using Contexto.DemandaTarefa.Entidades.TabelasVerticais;

namespace Contexto.DemandaTarefa.Entidades.TabelasVerticais
{
    public class VinculacaoRegistro
    {
        public int Codigo { get; set; }
        public int CodigoGrupoFilho { get; set; }
        public int CodigoGrupoPai { get; set; }
        public int CodigoVinculacaoAgrupamento { get; set; }
        public string Apagado { get; set; }
        public int CodigoRegistroPai { get; set; }
        public int CodigoRegistroFisico { get; set; }
        public DateTime? DataDesvinculacao { get; set; }
        /// <summary>
        /// Required navigation: VinculacaoRegistroMap makes CodigoVinculacaoAgrupamento the
        /// non-null foreign key behind it.
        /// </summary>
        public virtual VinculacaoAgrupamento VinculacaoAgrupamento { get; set; }
    }
}
