/*
 * Entity Framework fluent mapping of ConfiguracaoAppVinculacao onto table CONFIG_APP_VINCULACAO in
 * schema "Firebird". It names every column explicitly, lets the database generate Codigo, and
 * requires each row to belong to one ConfiguracaoApp.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.ChatWeb.Entidades.TebelasConfiguracao;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.ChatWeb.Mapping.TabelasConfiguracao
{
    internal class ConfiguracaoAppVinculacaoMap : EntityTypeConfiguration<ConfiguracaoAppVinculacao>
    {
        public ConfiguracaoAppVinculacaoMap()
        {
            this.HasKey(t => t.Codigo);

            // Table & Column Mappings
            this.ToTable("CONFIG_APP_VINCULACAO", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // The property is singular Tabelas while the column is CODIGO_VINCULACOES_TABELAS, so
            // the column name is kept exactly as given.
            this.Property(t => t.CodigoVinculacaoTabelas).HasColumnName("CODIGO_VINCULACOES_TABELAS");
            this.Property(t => t.Identificador).HasColumnName("IDENTIFICADOR");
            this.Property(t => t.CodigoConfiguracaoApp).HasColumnName("CODIGO_CONFIGURACAO_APP");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");

            // Identificador and Descricao both become fixed-length columns of at most 64
            // characters.
            Property(t => t.Identificador).IsFixedLength().HasMaxLength(64);
            Property(d => d.Descricao).IsFixedLength().HasMaxLength(64);

            // Required relationship with CodigoConfiguracaoApp as the non-nullable foreign key,
            // filling the parent's ConfiguracaoAppVinculacao collection.
            this.HasRequired(t => t.ConfiguracaoApp)
                .WithMany(t => t.ConfiguracaoAppVinculacao)
                .HasForeignKey(d => d.CodigoConfiguracaoApp);
        }
    }
}
