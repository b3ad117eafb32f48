/*
 * Maps ConfiguracaoAppVinculacao to CONFIG_APP_VINCULACAO in schema "Firebird". Each row
 * references one ConfiguracaoApp and one VinculacaoTabela, both through required foreign keys.
 */
using Contexto.Controle.Entidades.TebelasConfiguracao;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;


namespace Contexto.Controle.Mapping.TebelasConfiguracao
{
    internal class ConfiguracaoAppVinculacaoMap : EntityTypeConfiguration<ConfiguracaoAppVinculacao>
    {
		public ConfiguracaoAppVinculacaoMap()
		{
			// Chave primária
			this.HasKey( t => t.Codigo );


			// Nome da tabela
			this.ToTable( "CONFIG_APP_VINCULACAO", "Firebird" );
			// Mapeamento de campos
			this.Property( t => t.Codigo ).HasColumnName( "CODIGO" );
			this.Property( t => t.Codigo ).HasDatabaseGeneratedOption( DatabaseGeneratedOption.Identity );
			// CodigoVinculacaoTabelas is the foreign key used by the VinculacaoTabela relationship
			// below, so it must match the key type of that entity.
			this.Property( t => t.CodigoVinculacaoTabelas ).HasColumnName( "CODIGO_VINCULACOES_TABELAS" );
			this.Property( t => t.Identificador ).HasColumnName( "IDENTIFICADOR" );
			this.Property( t => t.CodigoConfiguracaoApp ).HasColumnName( "CODIGO_CONFIGURACAO_APP" );
			this.Property( t => t.Descricao ).HasColumnName( "DESCRICAO" );

			// Required link: CodigoConfiguracaoApp cannot be null, and the row appears in
			// ConfiguracaoApp.ConfiguracaoAppVinculacao.
			this.HasRequired( t => t.ConfiguracaoApp )
            .WithMany( d => d.ConfiguracaoAppVinculacao )
            .HasForeignKey( d => d.CodigoConfiguracaoApp );
			// Required link: CodigoVinculacaoTabelas cannot be null, and the row appears in
			// VinculacaoTabela.ConfiguracaoAppVinculacao.
			this.HasRequired( t => t.VinculacaoTabela )
            .WithMany( d => d.ConfiguracaoAppVinculacao )
            .HasForeignKey( d => d.CodigoVinculacaoTabelas );
		}
	}
}
