/*
 * Maps justification records onto VIEW_JUSTIFICATIVAS under the Firebird schema, keyed by Codigo,
 * with plain columns and no relationships.
 */
using Contexto.Operacao.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Operacao.Mapping
{
    public class JustificativasMap : EntityTypeConfiguration<Justificativas>
    {
        public JustificativasMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Table & Column Mappings
            this.ToTable("VIEW_JUSTIFICATIVAS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoVinculacao).HasColumnName("CODIGO_VINCULACAO");
            this.Property(t => t.RegraOrigem).HasColumnName("REGRA_ORIGEM");
            this.Property(t => t.CodigoJustificativa).HasColumnName("CODIGO_JUSTIFICATIVA");
            this.Property(t => t.DescricaoJustificativa).HasColumnName("DESCRICAO_JUSTIFICATIVA");
        }
    }
}
