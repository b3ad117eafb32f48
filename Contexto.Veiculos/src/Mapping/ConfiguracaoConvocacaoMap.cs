/*
 * Maps the summons settings onto CONFIGURACOES_CONVOCACAO in the Firebird schema, with a generated
 * key and a required link to Empresa through CodigoEmpresa.
 */
namespace Contexto.Veiculos.Mapping
{
    public class ConfiguracaoConvocacaoMap : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<Entidades.ConfiguracaoConvocacao>
    {
        public ConfiguracaoConvocacaoMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("CONFIGURACOES_CONVOCACAO", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGO_EMPRESA");
            // PeriodoReincidencia, PrazoVencimentoConvocacao and TermoRelatorio get only column
            // names, so their types and lengths come from the entity properties and conventions.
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
