/*
 * Maps ConfiguracaoConvocacao to the CONFIGURACOES_CONVOCACAO table in the Firebird schema with
 * the EF6 fluent API. It sets the identity key and the column names, and links each configuration
 * to its company.
 */
using Contexto.Motoristas.Entidades;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.Motoristas.Mapping
{
    public class ConfiguracaoConvocacaoMap : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<ConfiguracaoConvocacao> 
    {
        public ConfiguracaoConvocacaoMap()
        {
            // Chave Primária
            this.HasKey(t => t.Codigo);
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Mapeamento
            this.ToTable("CONFIGURACOES_CONVOCACAO", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGO_EMPRESA");
            this.Property(t => t.PeriodoReincidencia).HasColumnName("PERIODO_REINCIDENCIA");
            this.Property(t => t.PrazoVencimentoConvocacao).HasColumnName("PRAZO_VENCIMENTO_CONVOCACAO");
            this.Property(t => t.TermoRelatorio).HasColumnName("TERMO_RELATORIO");
            this.Property(t => t.TermoConvocacao).HasColumnName("TERMO_CONVOCACAO");

            // Each configuration must have an Empresa, joined through CodigoEmpresa. The company
            // exposes its configurations as the ConfiguracaoConvocacao collection, so one company
            // can own many rows.
            this.HasRequired(t => t.Empresa)
                .WithMany(p => p.ConfiguracaoConvocacao)
                .HasForeignKey(d => d.CodigoEmpresa);

        }
    }
}
