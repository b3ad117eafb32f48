/*
 * Maps ConfiguracaoAppTabela to CONFIG_APP_TABELAS in schema "Firebird". Each row joins one
 * ConfiguracaoApp to one TabelaVertical through two required foreign keys, and the inverse
 * collections on both parents are named ConfiguracaoAppTabela.
 */
using Contexto.Controle.Entidades.TebelasConfiguracao;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;


namespace Contexto.Controle.Mapping.TebelasConfiguracao
{
    internal class ConfiguracaoAppTabelaMap : EntityTypeConfiguration<ConfiguracaoAppTabela>
    {
		public ConfiguracaoAppTabelaMap()
		{
			// Chave primária
			this.HasKey( t => t.Codigo );


			// Nome da tabela
			this.ToTable( "CONFIG_APP_TABELAS", "Firebird" );
			// Mapeamento de campos
			this.Property( t => t.Codigo ).HasColumnName( "CODIGO" );
			this.Property( t => t.Codigo ).HasDatabaseGeneratedOption( DatabaseGeneratedOption.Identity );
			// The column name is plural while the property is singular. The relationship below
			// refers to the property, not the column.
			this.Property( t => t.CodigoTabelaVertical ).HasColumnName( "CODIGO_TABELAS_VERTICAIS" );
			this.Property( t => t.Descricao ).HasColumnName( "DESCRICAO" );
			this.Property( t => t.Identificador ).HasColumnName( "IDENTIFICADOR" );
			this.Property( t => t.CodigoConfiguracaoApp ).HasColumnName( "CODIGO_CONFIG_APP" );

			this.HasRequired( t => t.ConfiguracaoApp )
            .WithMany( d => d.ConfiguracaoAppTabela )
            .HasForeignKey( d => d.CodigoConfiguracaoApp );
			// This second required link makes CodigoTabelaVertical non-nullable, so a row cannot
			// be saved without a TabelaVertical key.
			this.HasRequired( t => t.TabelaVertical )
            .WithMany( d => d.ConfiguracaoAppTabela )
            .HasForeignKey( d => d.CodigoTabelaVertical );
		}
	}
}
