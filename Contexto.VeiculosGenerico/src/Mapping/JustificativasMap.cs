using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.VeiculosGenerico.Entidades;

namespace Contexto.VeiculosGenerico.Mapping
{
    public class JustificativasMap : EntityTypeConfiguration<Justificativas>
    {
        public JustificativasMap()
        {
            // VIEW_JUSTIFICATIVAS is a read view; its key is not generated.
            HasKey(t => t.Codigo);

            // This uses the same view and columns as the Contexto.Veiculos mapping, so a change to
            // the view must be mirrored in both.
            ToTable("VIEW_JUSTIFICATIVAS", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoVinculacao).HasColumnName("CODIGO_VINCULACAO");
            Property(t => t.RegraOrigem).HasColumnName("REGRA_ORIGEM");
            Property(t => t.CodigoJustificativa).HasColumnName("CODIGO_JUSTIFICATIVA");
            Property(t => t.DescricaoJustificativa).HasColumnName("DESCRICAO_JUSTIFICATIVA");
        }
    }
}
