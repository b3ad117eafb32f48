/*
 * Entity Framework fluent mapping of ConfiguracaoAppVinculacaoCampo onto table
 * CONFIG_APP_VINCULACAO_CAMPOS in schema "Firebird". It sets a database-generated key and explicit
 * column names, and ties each row to a required parent ConfiguracaoAppVinculacao.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.ChatWeb.Entidades.TebelasConfiguracao;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.ChatWeb.Mapping.TabelasConfiguracao
{
    internal class ConfiguracaoAppVinculacaoCampoMap : EntityTypeConfiguration<ConfiguracaoAppVinculacaoCampo>
    {
        public ConfiguracaoAppVinculacaoCampoMap()
        {
            this.HasKey(t => t.Codigo);

            // Table & Column Mappings
            this.ToTable("CONFIG_APP_VINCULACAO_CAMPOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // The database generates Codigo on insert, so EF does not write a value assigned in
            // code.
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            this.Property(t => t.CodigoConfiguracaoAppVinculacao).HasColumnName("CODIGO_CONFIG_APP_VINCULACAO");
            this.Property(t => t.CodigoCampoTabelaVertical).HasColumnName("CODIGO_CAMPO_TABELA_VERTICAL");
            this.Property(t => t.TipoCampoChaveRetorno).HasColumnName("TIPO_CAMPO_CHAVE_RETORNO");
            this.Property(t => t.TipoCampoTabelaVertical).HasColumnName("TIPO_CAMPO_TABELA_VERTICAL");

            // Descricao gets no column name here, so EF's default convention maps it to a column
            // named after the property.
            this.Property(t => t.Identificador).HasColumnName("IDENTIFICADOR");
            Property(i => i.Identificador).IsFixedLength().HasMaxLength(64);

            // The navigation named ConfiguracaoApp is typed ConfiguracaoAppVinculacao. This
            // required link makes CodigoConfiguracaoAppVinculacao its non-nullable foreign key and
            // ConfiguracaoAppVinculacaoCampo its inverse collection.
            this.HasRequired(t => t.ConfiguracaoApp)
                .WithMany(t => t.ConfiguracaoAppVinculacaoCampo)
                .HasForeignKey(d => d.CodigoConfiguracaoAppVinculacao);
        }
    }
}
