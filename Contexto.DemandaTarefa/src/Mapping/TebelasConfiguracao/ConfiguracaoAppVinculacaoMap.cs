/*
 * Maps the ConfiguracaoAppVinculacao entity to the CONFIG_APP_VINCULACAO table in the Firebird
 * schema through Entity Framework fluent configuration. It sets the key, the column names and two
 * fixed-width text columns, and it links each row to a parent ConfiguracaoApp.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.DemandaTarefa.Entidades.TebelasConfiguracao;

namespace Contexto.DemandaTarefa.Mapping.TebelasConfiguracao
{
    internal class ConfiguracaoAppVinculacaoMap : EntityTypeConfiguration<ConfiguracaoAppVinculacao>
    {
        public ConfiguracaoAppVinculacaoMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);
            ToTable("CONFIG_APP_VINCULACAO", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");

            // Identity means EF leaves Codigo out of inserts and reads back the value the database
            // generates.
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            Property(t => t.CodigoVinculacaoTabelas).HasColumnName("CODIGO_VINCULACOES_TABELAS");

            Property(t => t.Identificador).HasColumnName("IDENTIFICADOR");
            Property(t => t.CodigoConfiguracaoApp).HasColumnName("CODIGO_CONFIGURACAO_APP");

            Property(t => t.Descricao).HasColumnName("DESCRICAO");
            // IsFixedLength with HasMaxLength(64) declares a fixed-width 64-character column, so
            // stored values can come back padded with trailing spaces.
            Property(t => t.Identificador).IsFixedLength().HasMaxLength(64);
            Property(t => t.Descricao).IsFixedLength().HasMaxLength(64);
            // HasRequired makes CodigoConfiguracaoApp a non-nullable foreign key, so each row must
            // reference an existing ConfiguracaoApp and appears in that parent's
            // ConfiguracaoAppVinculacao collection.
            HasRequired(t => t.ConfiguracaoApp)
                .WithMany(t => t.ConfiguracaoAppVinculacao).HasForeignKey(d => d.CodigoConfiguracaoApp);
        }
    }
}
