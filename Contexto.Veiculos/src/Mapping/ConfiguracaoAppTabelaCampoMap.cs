/*
 * Maps per-table field settings onto CONFIG_APP_TABELAS_CAMPOS in the Firebird schema and ties
 * each row to one ConfiguracaoAppTabela through CodigoConfiguracaoAppTabela. This map is the
 * dependent end of that relationship, and ConfiguracaoAppTabela's ConfiguracaoAppTabelaCampo
 * collection is the inverse.
 */
namespace Contexto.Veiculos.Mapping
{
    internal class ConfiguracaoAppTabelaCampoMap : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<Entidades.ConfiguracaoAppTabelaCampo>
    {
        public ConfiguracaoAppTabelaCampoMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Table & Column Mappings
            this.ToTable("CONFIG_APP_TABELAS_CAMPOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            this.Property(t => t.CodigoConfiguracaoAppTabela).HasColumnName("CODIGO_CONFIG_APP_TABELA");
            this.Property(t => t.CodigoCampoTabelaVertical).HasColumnName("CODIGO_CAMPO_TABELA_VERTICAL");
            this.Property(t => t.TipoCampoChaveRetorno).HasColumnName("TIPO_CAMPO_CHAVE_RETORNO");
            this.Property(t => t.TipoCampoTabelaVertical).HasColumnName("TIPO_CAMPO_TABELA_VERTICAL");
            this.Property(t => t.Identificador).HasColumnName("IDENTIFICADOR");

            // Properties
            this.Property(t => t.Identificador)
                .IsFixedLength()
                .HasMaxLength(64);

            // Relationships
            this.HasRequired(t => t.ConfiguracaoAppTabela)
                .WithMany(t => t.ConfiguracaoAppTabelaCampo)
                .HasForeignKey(d => d.CodigoConfiguracaoAppTabela);

        }
    }
}
