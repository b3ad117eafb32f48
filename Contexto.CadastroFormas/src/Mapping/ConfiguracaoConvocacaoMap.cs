/*
 * Maps ConfiguracaoConvocacao to CONFIGURACOES_CONVOCACAO in the Firebird schema, with an identity
 * key, column names and a required link to Empresa.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.CadastroFormas.Entidades;

namespace Contexto.CadastroFormas.Mapping
{
    public class ConfiguracaoConvocacaoMap : EntityTypeConfiguration<ConfiguracaoConvocacao>
    {
        public ConfiguracaoConvocacaoMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            //Propriedades
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("CONFIGURACOES_CONVOCACAO", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // CODIGO_EMPRESA is the foreign key of the required Empresa link below, so it cannot
            // be null. Empresa lists these rows in its ConfiguracaoConvocacao collection, so one
            // company may have several.
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGO_EMPRESA");
            this.Property(t => t.PeriodoReincidencia).HasColumnName("PERIODO_REINCIDENCIA");
            this.Property(t => t.PrazoVencimentoConvocacao).HasColumnName("PRAZO_VENCIMENTO_CONVOCACAO");
            this.Property(t => t.TermoRelatorio).HasColumnName("TERMO_RELATORIO");

            // Relationships
            this.HasRequired(t => t.Empresa)
                .WithMany(t => t.ConfiguracaoConvocacao)
                .HasForeignKey(d => d.CodigoEmpresa);
        }
    }
}
