/*
 * Maps app table settings onto CONFIG_APP_TABELAS in the Firebird schema, with each row belonging
 * to one ConfiguracaoApp through CodigoConfiguracaoApp. It is also the principal whose
 * ConfiguracaoAppTabelaCampo collection is filled through ConfiguracaoAppTabelaCampoMap.
 */
namespace Contexto.Veiculos.Mapping
{
    internal class ConfiguracaoAppTabelaMap : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<Entidades.ConfiguracaoAppTabela>
    {
        public ConfiguracaoAppTabelaMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Table & Column Mappings
            this.ToTable("CONFIG_APP_TABELAS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            // CodigoTabelaVertical maps to the plural column CODIGO_TABELAS_VERTICAIS and is only
            // a plain column here, with no relationship configured.
            this.Property(t => t.CodigoTabelaVertical).HasColumnName("CODIGO_TABELAS_VERTICAIS");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.Identificador).HasColumnName("IDENTIFICADOR");
            this.Property(t => t.CodigoConfiguracaoApp).HasColumnName("CODIGO_CONFIG_APP");

            // Properties
            this.Property(t => t.Descricao)
                .IsFixedLength()
                .HasMaxLength(64);

            this.Property(t => t.Identificador)
                .IsFixedLength()
                .HasMaxLength(64);

            // Relationships
            this.HasRequired(t => t.ConfiguracaoApp)
                .WithMany(t => t.ConfiguracaoAppTabela)
                .HasForeignKey(d => d.CodigoConfiguracaoApp);

        }
    }
}
