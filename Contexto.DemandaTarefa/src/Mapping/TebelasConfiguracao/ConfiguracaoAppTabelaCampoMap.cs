using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.DemandaTarefa.Entidades.TebelasConfiguracao;

namespace Contexto.DemandaTarefa.Mapping.TebelasConfiguracao
{
    /// <summary>
    /// Maps the fields of a configured table to CONFIG_APP_TABELAS_CAMPOS; each field belongs to
    /// exactly one table entry.
    /// </summary>
    internal class ConfiguracaoAppTabelaCampoMap : EntityTypeConfiguration<ConfiguracaoAppTabelaCampo>
    {
        public ConfiguracaoAppTabelaCampoMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);
            ToTable("CONFIG_APP_TABELAS_CAMPOS", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(t => t.CodigoConfiguracaoAppTabela).HasColumnName("CODIGO_CONFIG_APP_TABELA");
            Property(t => t.CodigoCampoTabelaVertical).HasColumnName("CODIGO_CAMPO_TABELA_VERTICAL");
            Property(t => t.TipoCampoChaveRetorno).HasColumnName("TIPO_CAMPO_CHAVE_RETORNO");
            Property(t => t.TipoCampoTabelaVertical).HasColumnName("TIPO_CAMPO_TABELA_VERTICAL");
            Property(t => t.Identificador).HasColumnName("IDENTIFICADOR");
            // Fixed length 64 means values read back can carry padding spaces, so trim before
            // comparing identifiers.
            Property(t => t.Identificador).IsFixedLength().HasMaxLength(64);
            // Required relationship: CodigoConfiguracaoAppTabela must match an existing table
            // entry, or the insert fails.
            HasRequired(t => t.ConfiguracaoAppTabela)
                .WithMany(x => x.ConfiguracaoAppTabelaCampo)
                .HasForeignKey(d => d.CodigoConfiguracaoAppTabela);
        }
    }
}
