/*
 * Maps ContestacaoHistoricoAnexo onto CONTESTACAO_HIST_ANEXO. Each attachment row must belong to
 * one ContestacaoHistorico through CodigoHistorico, and it appears in that history entry's
 * ContestacaoHistoricoAnexo collection.
 */
using Contexto.Setores.Entidades;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Setores.Mapping
{
    public class ContestacaoHistoricoAnexoMap : EntityTypeConfiguration<ContestacaoHistoricoAnexo>
    {
        public ContestacaoHistoricoAnexoMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Table & Column Mappings
            this.ToTable("CONTESTACAO_HIST_ANEXO", "Firebird");
            // No generation option is set for Codigo here, so how its value is produced is left to
            // EF's key conventions.
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoHistorico).HasColumnName("CODIGO_HISTORICO");
            this.Property(t => t.Anexo).HasColumnName("ANEXO");
            this.Property(t => t.DataHora).HasColumnName("DATA_HORA");

            // Relationships
            this.HasRequired(t => t.ContestacaoHistorico)
                .WithMany(t => t.ContestacaoHistoricoAnexo)
                .HasForeignKey(d => d.CodigoHistorico);
        }
    }
}
