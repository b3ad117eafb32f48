/*
 * Maps ReferenciaTipo onto REFERENCIAS_TIPO in schema Firebird. It has a database-generated Codigo
 * key, a required one-character Apagado, and company, category, icon and description columns
 * mapped by name.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.Comum.Entidades;


namespace Contexto.Comum.Mapping
{
	public class ReferenciasTipoMap : EntityTypeConfiguration<ReferenciaTipo>
	{

		public ReferenciasTipoMap()
		{
			this.HasKey(t => t.Codigo);

			// Properties
			this.Property(t => t.Codigo)
				.HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);

			// Apagado must be present and exactly one character wide; Entity Framework fails
			// validation on SaveChanges if it is null or longer.
			this.Property(t => t.Apagado)
				.IsRequired()
				.IsFixedLength()
				.HasMaxLength(1);

			// Table & Column Mappings
			this.ToTable("REFERENCIAS_TIPO", "Firebird");
			this.Property(t => t.Codigo).HasColumnName("CODIGO");
			this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
			this.Property(t => t.Apagado).HasColumnName("APAGADO");
			this.Property(t => t.Categoria).HasColumnName("CATEGORIA");
			this.Property(t => t.Icone).HasColumnName("ICONE");
			this.Property(t => t.Descricao).HasColumnName("DESCRICAO");

		}
	}
}
