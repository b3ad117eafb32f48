/*
 * Maps field bindings onto CONFIG_APP_VINCULACAO_CAMPOS in the Firebird schema. It mirrors the
 * field columns of ConfiguracaoAppTabelaCampoMap but hangs each row off a binding through
 * CodigoConfiguracaoAppVinculacao.
 */
namespace Contexto.Veiculos.Mapping
{
    internal class ConfiguracaoAppVinculacaoCampoMap : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<Entidades.ConfiguracaoAppVinculacaoCampo>
    {
        public ConfiguracaoAppVinculacaoCampoMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Table & Column Mappings
            this.ToTable("CONFIG_APP_VINCULACAO_CAMPOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            this.Property(t => t.CodigoConfiguracaoAppVinculacao).HasColumnName("CODIGO_CONFIG_APP_VINCULACAO");
            this.Property(t => t.CodigoCampoTabelaVertical).HasColumnName("CODIGO_CAMPO_TABELA_VERTICAL");
            // TipoCampoChaveRetorno and TipoCampoTabelaVertical are mapped as plain columns, with
            // no type or length constraint in this configuration.
            this.Property(t => t.TipoCampoChaveRetorno).HasColumnName("TIPO_CAMPO_CHAVE_RETORNO");
            this.Property(t => t.TipoCampoTabelaVertical).HasColumnName("TIPO_CAMPO_TABELA_VERTICAL");
            this.Property(t => t.Identificador).HasColumnName("IDENTIFICADOR");

            // Properties
            this.Property(t => t.Identificador)
                .IsFixedLength()
                .HasMaxLength(64);

            // Relationships
            this.HasRequired(t => t.ConfiguracaoApp)
                .WithMany(t => t.ConfiguracaoAppVinculacaoCampo)
                .HasForeignKey(d => d.CodigoConfiguracaoAppVinculacao);

        }
    }
}
