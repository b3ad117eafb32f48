/*
 * Entity Framework fluent mapping of ConfiguracaoAppTabelaCampo onto table
 * CONFIG_APP_TABELAS_CAMPOS in schema "Firebird". It gives each property an explicit column name
 * and makes every row require a parent ConfiguracaoAppTabela.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.ChatWeb.Entidades.TebelasConfiguracao;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.ChatWeb.Mapping.TabelasConfiguracao
{
    internal class ConfiguracaoAppTabelaCampoMap : EntityTypeConfiguration<ConfiguracaoAppTabelaCampo>
    {
        public ConfiguracaoAppTabelaCampoMap()
        {
            this.HasKey(t => t.Codigo);

            // Table & Column Mappings
            this.ToTable("CONFIG_APP_TABELAS_CAMPOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // Identity means the database supplies Codigo on insert. EF leaves it out of the
            // INSERT and reads it back, so a value set in code is not written.
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            this.Property(t => t.CodigoConfiguracaoAppTabela).HasColumnName("CODIGO_CONFIG_APP_TABELA");
            this.Property(t => t.CodigoCampoTabelaVertical).HasColumnName("CODIGO_CAMPO_TABELA_VERTICAL");
            this.Property(t => t.TipoCampoChaveRetorno).HasColumnName("TIPO_CAMPO_CHAVE_RETORNO");
            this.Property(t => t.TipoCampoTabelaVertical).HasColumnName("TIPO_CAMPO_TABELA_VERTICAL");
            this.Property(t => t.Identificador).HasColumnName("IDENTIFICADOR");
            // Identificador becomes a fixed-length column of at most 64 characters.
            Property(i => i.Identificador).IsFixedLength().HasMaxLength(64);

            // Required relationship whose non-nullable foreign key is CodigoConfiguracaoAppTabela,
            // with the parent's ConfiguracaoAppTabelaCampo collection as its inverse.
            this.HasRequired(t => t.ConfiguracaoAppTabela)
                .WithMany(t => t.ConfiguracaoAppTabelaCampo)
                .HasForeignKey(d => d.CodigoConfiguracaoAppTabela);
        }
    }
}
