/*
 * Maps ConfiguracaoAppVinculacao onto CONFIG_APP_VINCULACAO with a generated key. Identificador
 * and Descricao are fixed-length columns of 64, and each row must belong to one ConfiguracaoApp
 * through CodigoConfiguracaoApp.
 */
using Contexto.Setores.Entidades;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Setores.Mapping
{
    internal class ConfiguracaoAppVinculacaoMap : EntityTypeConfiguration<ConfiguracaoAppVinculacao>
    {
        public ConfiguracaoAppVinculacaoMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);


            // Table & Column Mappings
            this.ToTable("CONFIG_APP_VINCULACAO", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // The property name differs from its column name.
            this.Property(t => t.CodigoVinculacaoTabelas).HasColumnName("CODIGO_VINCULACOES_TABELAS");
            this.Property(t => t.Identificador).HasColumnName("IDENTIFICADOR");
            // This column name differs from the CODIGO_CONFIG_APP column that the table map uses
            // for the same link.
            this.Property(t => t.CodigoConfiguracaoApp).HasColumnName("CODIGO_CONFIGURACAO_APP");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            // Properties
            this.Property(t => t.Identificador)
            .IsFixedLength()
            .HasMaxLength(64);

            // Identificador and Descricao are configured twice, once for the column name and once
            // for the length. EF merges the calls on the same property, so their order does not
            // matter.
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
