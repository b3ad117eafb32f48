/*
 * Maps ConfiguracaoAppTabelaCampo to CONFIG_APP_TABELAS_CAMPOS in schema "Firebird" and ties each
 * row to one ConfiguracaoAppTabela. The class is internal, so only code in this assembly can
 * register it.
 */
using Contexto.Controle.Entidades.TebelasConfiguracao;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;


namespace Contexto.Controle.Mapping.TebelasConfiguracao
{
    internal class ConfiguracaoAppTabelaCampoMap : EntityTypeConfiguration<ConfiguracaoAppTabelaCampo>
    {
		public ConfiguracaoAppTabelaCampoMap()
		{
			// Chave primária
			this.HasKey( t => t.Codigo );


			// Nome da tabela
			this.ToTable( "CONFIG_APP_TABELAS_CAMPOS", "Firebird" );
			// Mapeamento de campos
			this.Property( t => t.Codigo ).HasColumnName( "CODIGO" );
			this.Property( t => t.Codigo ).HasDatabaseGeneratedOption( DatabaseGeneratedOption.Identity );
			this.Property( t => t.CodigoConfiguracaoAppTabela ).HasColumnName( "CODIGO_CONFIG_APP_TABELA" );
			// CodigoCampoTabelaVertical and the two type columns are plain columns here, with no
			// relationship declared for them.
			this.Property( t => t.CodigoCampoTabelaVertical ).HasColumnName( "CODIGO_CAMPO_TABELA_VERTICAL" );
			this.Property( t => t.TipoCampoChaveRetorno ).HasColumnName( "TIPO_CAMPO_CHAVE_RETORNO" );
			this.Property( t => t.TipoCampoTabelaVertical ).HasColumnName( "TIPO_CAMPO_TABELA_VERTICAL" );
			this.Property( t => t.Identificador ).HasColumnName( "IDENTIFICADOR" );

			// Because the link is required, CodigoConfiguracaoAppTabela is non-nullable, and each
			// row is listed in its parent's ConfiguracaoAppTabelaCampo collection.
			this.HasRequired( t => t.ConfiguracaoAppTabela )
            .WithMany( d => d.ConfiguracaoAppTabelaCampo )
            .HasForeignKey( d => d.CodigoConfiguracaoAppTabela );
		}
	}
}
