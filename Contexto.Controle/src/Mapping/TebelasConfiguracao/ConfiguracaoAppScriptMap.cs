/*
 * Maps ConfiguracaoAppScript to CONFIG_APP_SCRIPTS in schema "Firebird", with a database-generated
 * key, renamed columns and a required link from each script to one ConfiguracaoApp.
 */
using Contexto.Controle.Entidades.TabelasConfiguracao;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;


namespace Contexto.Controle.Mapping.TebelasConfiguracao
{
    public class ConfiguracaoAppScriptMap : EntityTypeConfiguration<ConfiguracaoAppScript>
    {
		public ConfiguracaoAppScriptMap()
		{
			// Chave primária
			this.HasKey( t => t.Codigo );


			// Nome da tabela
			this.ToTable( "CONFIG_APP_SCRIPTS", "Firebird" );
			// Mapeamento de campos
			this.Property( t => t.Codigo ).HasColumnName( "CODIGO" );
			// This call adds to the column-name call above, so the database assigns Codigo on
			// insert and EF reads the value back after saving.
			this.Property( t => t.Codigo ).HasDatabaseGeneratedOption( DatabaseGeneratedOption.Identity );
			this.Property( t => t.CodigoConfiguracaoApp ).HasColumnName( "CODIGO_APP_CONFIG" );
			this.Property( t => t.Descricao ).HasColumnName( "DESCRICAO" );
			this.Property( t => t.Identificador ).HasColumnName( "IDENTIFICADOR" );
			this.Property( t => t.Script ).HasColumnName( "TEXTO_SCRIPT" );

			// Because the relationship is required, CodigoConfiguracaoApp (column
			// CODIGO_APP_CONFIG) is non-nullable, and each script appears in its parent's
			// ConfiguracaoAppScript collection.
			this.HasRequired( t => t.ConfiguracaoApp )
            .WithMany( d => d.ConfiguracaoAppScript )
            .HasForeignKey( d => d.CodigoConfiguracaoApp );
		}
	}
}
