/*
 * Maps TabelaVerticalRepositorio onto TAB_VERT_REPOSITORIO in schema Firebird. It has a
 * database-generated Codigo, a required one-character Apagado, and group, table and field code
 * columns alongside a string value and an integer value.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.Comum.Entidades;


namespace Contexto.Comum.Mapping
{
	public class TabelasVerticaisRepositoriosMap : EntityTypeConfiguration<TabelaVerticalRepositorio>
	{

		public TabelasVerticaisRepositoriosMap()
		{
			this.HasKey(t => t.Codigo);

			// Properties
			this.Property(t => t.Codigo)
				.HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);

			this.Property(t => t.Apagado)
				.IsRequired()
				.IsFixedLength()
				.HasMaxLength(1);

			// Table & Column Mappings
			this.ToTable("TAB_VERT_REPOSITORIO", "Firebird");
			this.Property(t => t.Codigo).HasColumnName("CODIGO");
			this.Property(t => t.CodigoGrupo).HasColumnName("CODIGO_GRUPO");
			this.Property(t => t.Apagado).HasColumnName("APAGADO");
			this.Property(t => t.CodigoTabela).HasColumnName("CODIGO_TABELA");
			this.Property(t => t.CodigoCampo).HasColumnName("CODIGO_CAMPO");
			// The string and integer values sit in separate columns, and nothing configured here
			// requires either one to be filled.
			this.Property(t => t.ValorString).HasColumnName("VALOR_STRING");
			this.Property(t => t.ValorInteiro).HasColumnName("VALOR_INTEIRO");
		}
	}
}
