/*
 * Record-level link between parent and child groups and records, with an Apagado field and an
 * optional DataDesvinculacao; VinculacaoRegistroMap makes each instance belong to exactly one
 * VinculacaoAgrupamento.
 */
using System;
namespace Contexto.Controle.Entidades.TabelasVerticais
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
        public DateTime? DataDesvinculacao { get; set; }
        public virtual VinculacaoAgrupamento VinculacaoAgrupamento { get; set; }
    }
}
