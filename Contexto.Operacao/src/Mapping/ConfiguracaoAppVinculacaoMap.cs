/*
 * Maps ConfiguracaoAppVinculacao to the CONFIG_APP_VINCULACAO table in the "Firebird" schema. The
 * database generates the identity key. Each row must belong to one ConfiguracaoApp through
 * CodigoConfiguracaoApp, and appears in that ConfiguracaoApp's ConfiguracaoAppVinculacao
 * collection.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.Operacao.Entidades;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.Operacao.Mapping
{
    public class ConfiguracaoAppVinculacaoMap : EntityTypeConfiguration<ConfiguracaoAppVinculacao>
    {
        public ConfiguracaoAppVinculacaoMap()
        {

            // Primary Key
            this.HasKey(t => t.Codigo);
            this.ToTable("CONFIG_APP_VINCULACAO", "Firebird");

            //Campos
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // The column name CODIGO_VINCULACOES_TABELAS does not follow the property name
            // CodigoVinculacaoTabelas. Renaming the property must keep this string unchanged.
            this.Property(t => t.CodigoVinculacaoTabelas).HasColumnName("CODIGO_VINCULACOES_TABELAS");
            this.Property(t => t.Identificador).HasColumnName("IDENTIFICADOR");
            this.Property(t => t.CodigoConfiguracaoApp).HasColumnName("CODIGO_CONFIGURACAO_APP");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");

            //Restrições
            this.Property(t => t.Identificador).IsFixedLength().HasMaxLength(64);
            // Identificador and Descricao are both fixed-length, 64-character columns. Neither is
            // marked required, so either may be null.
            this.Property(t => t.Descricao).IsFixedLength().HasMaxLength(64);
            // The required relationship makes CodigoConfiguracaoApp a non-nullable foreign key.
            // Every row needs a ConfiguracaoApp.
            this.HasRequired(t => t.ConfiguracaoApp).WithMany(t => t.ConfiguracaoAppVinculacao).HasForeignKey(d => d.CodigoConfiguracaoApp);
        }
    }
}
