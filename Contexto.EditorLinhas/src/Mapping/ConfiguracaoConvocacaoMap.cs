using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.EditorLinhas.Entidades;

namespace Contexto.EditorLinhas.Mapping
{
    public class ConfiguracaoConvocacaoMap : EntityTypeConfiguration<ConfiguracaoConvocacao>
    {
        public ConfiguracaoConvocacaoMap()
        {
            this.HasKey(t => t.Codigo);

            // Identity key, assigned by the database on insert.
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            this.ToTable("CONFIGURACOES_CONVOCACAO", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGO_EMPRESA");
            this.Property(t => t.PeriodoReincidencia).HasColumnName("PERIODO_REINCIDENCIA");
            this.Property(t => t.PrazoVencimentoConvocacao).HasColumnName("PRAZO_VENCIMENTO_CONVOCACAO");
            this.Property(t => t.TermoRelatorio).HasColumnName("TERMO_RELATORIO");

            // Mapped one-to-many, so the model allows several configuration rows per Empresa, and
            // each must name an existing one.
            this.HasRequired(t => t.Empresa)
                .WithMany(t => t.ConfiguracaoConvocacao)
                .HasForeignKey(d => d.CodigoEmpresa);
        }
    }
}
