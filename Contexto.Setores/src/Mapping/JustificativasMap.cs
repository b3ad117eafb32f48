/*
 * Maps Justificativas onto VIEW_JUSTIFICATIVAS using only a key and column names, with no length,
 * required or generation settings.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.Setores.Entidades;

namespace Contexto.Setores.Mapping
{
	public class JustificativasMap : EntityTypeConfiguration<Justificativas>
    {
        public JustificativasMap()
        {
            // Codigo must be unique among the rows read, since Entity Framework identifies each
            // tracked Justificativas instance by it; rows sharing a value would resolve to one
            // object.
            this.HasKey(t => t.Codigo);

            this.ToTable("VIEW_JUSTIFICATIVAS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoVinculacao).HasColumnName("CODIGO_VINCULACAO");
            this.Property(t => t.RegraOrigem).HasColumnName("REGRA_ORIGEM");
            this.Property(t => t.CodigoJustificativa).HasColumnName("CODIGO_JUSTIFICATIVA");
            this.Property(t => t.DescricaoJustificativa).HasColumnName("DESCRICAO_JUSTIFICATIVA");
        }
    }
}
