/*
 * Maps app bindings onto CONFIG_APP_VINCULACAO in the Firebird schema. Each binding belongs to one
 * ConfiguracaoApp and is the principal for the field rows mapped by
 * ConfiguracaoAppVinculacaoCampoMap.
 */
namespace Contexto.Veiculos.Mapping
{
    internal class ConfiguracaoAppVinculacaoMap : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<Entidades.ConfiguracaoAppVinculacao>
    {
        public ConfiguracaoAppVinculacaoMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Table & Column Mappings
            this.ToTable("CONFIG_APP_VINCULACAO", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            this.Property(t => t.CodigoVinculacaoTabelas).HasColumnName("CODIGO_VINCULACOES_TABELAS");
            this.Property(t => t.Identificador).HasColumnName("IDENTIFICADOR");
            // The link column here is CODIGO_CONFIGURACAO_APP, while ConfiguracaoAppTabelaMap uses
            // CODIGO_CONFIG_APP for the same kind of link, so column names cannot be copied
            // between these maps.
            this.Property(t => t.CodigoConfiguracaoApp).HasColumnName("CODIGO_CONFIGURACAO_APP");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");

            // Properties
            this.Property(t => t.Identificador)
                .IsFixedLength()
                .HasMaxLength(64);

            this.Property(t => t.Descricao)
                .IsFixedLength()
                .HasMaxLength(64);

            // Relationships
            this.HasRequired(t => t.ConfiguracaoApp)
                .WithMany(t => t.ConfiguracaoAppVinculacao)
                .HasForeignKey(d => d.CodigoConfiguracaoApp);

        }
    }
}
