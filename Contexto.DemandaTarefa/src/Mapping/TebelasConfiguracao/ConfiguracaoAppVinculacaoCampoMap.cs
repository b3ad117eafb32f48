using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.DemandaTarefa.Entidades.TebelasConfiguracao;

namespace Contexto.DemandaTarefa.Mapping.TebelasConfiguracao
{
    /// <summary>
    /// Maps the fields of a link to CONFIG_APP_VINCULACAO_CAMPOS; each row must point to an
    /// existing link.
    /// </summary>
    internal class ConfiguracaoAppVinculacaoCampoMap : EntityTypeConfiguration<ConfiguracaoAppVinculacaoCampo>
    {
        public ConfiguracaoAppVinculacaoCampoMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);
            ToTable("CONFIG_APP_VINCULACAO_CAMPOS", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(t => t.CodigoConfiguracaoAppVinculacao).HasColumnName("CODIGO_CONFIG_APP_VINCULACAO");
            Property(t => t.CodigoCampoTabelaVertical).HasColumnName("CODIGO_CAMPO_TABELA_VERTICAL");
            Property(t => t.TipoCampoChaveRetorno).HasColumnName("TIPO_CAMPO_CHAVE_RETORNO");
            Property(t => t.TipoCampoTabelaVertical).HasColumnName("TIPO_CAMPO_TABELA_VERTICAL");
            Property(t => t.Identificador).HasColumnName("IDENTIFICADOR");
            // Fixed length 64, so stored identifiers may be read back padded with spaces.
            Property(t => t.Identificador).IsFixedLength().HasMaxLength(64);
            // The navigation is called ConfiguracaoApp, but the foreign key is
            // CodigoConfiguracaoAppVinculacao, so it leads to a link row.
            HasRequired(t => t.ConfiguracaoApp)
                .WithMany(t => t.ConfiguracaoAppVinculacaoCampo)
                .HasForeignKey(d => d.CodigoConfiguracaoAppVinculacao);
        }
    }
}
