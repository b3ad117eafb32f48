using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.DemandaTarefa.Entidades.TebelasConfiguracao;

namespace Contexto.DemandaTarefa.Mapping.TebelasConfiguracao
{
    /// <summary>
    /// Maps configured tables to CONFIG_APP_TABELAS; each belongs to one CONFIG_APP and holds its
    /// field list.
    /// </summary>
    internal class ConfiguracaoAppTabelaMap : EntityTypeConfiguration<ConfiguracaoAppTabela>
    {
        public ConfiguracaoAppTabelaMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);
            ToTable("CONFIG_APP_TABELAS", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(t => t.CodigoTabelaVertical).HasColumnName("CODIGO_TABELAS_VERTICAIS");
            Property(t => t.Descricao).HasColumnName("DESCRICAO");
            Property(t => t.Identificador).HasColumnName("IDENTIFICADOR");
            Property(t => t.CodigoConfiguracaoApp).HasColumnName("CODIGO_CONFIG_APP");
            // Descricao and Identificador are both fixed at 64 characters; longer values fail
            // validation and shorter ones may come back padded.
            Property(t => t.Descricao)
                .IsFixedLength()
                .HasMaxLength(64);
            Property(t => t.Identificador)
                .IsFixedLength()
                .HasMaxLength(64);
            // Also declared from the ConfiguracaoApp side; both declarations name the same foreign
            // key, so they describe one relationship.
            HasRequired(t => t.ConfiguracaoApp)
                .WithMany(t => t.ConfiguracaoAppTabela)
                .HasForeignKey(d => d.CodigoConfiguracaoApp);
        }
    }
}
