/*
 * Maps Referencia onto REFERENCIAS in schema Firebird. Codigo is a key the database fills on
 * insert, and Apagado is a mandatory one-character fixed column. The remaining properties,
 * including coordinates, radius and contact data, map one to one onto columns with no extra
 * constraints.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.Comum.Entidades;


namespace Contexto.Comum.Mapping
{
	public class ReferenciasMap : EntityTypeConfiguration<Referencia>
	{

		public ReferenciasMap()
		{
			this.HasKey(t => t.Codigo);

			// Properties
			this.Property(t => t.Codigo)
				.HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);

			// Required plus fixed length 1 gives a non-null single-character column. A null or
			// longer Apagado fails Entity Framework validation on SaveChanges, before anything
			// reaches the database.
			this.Property(t => t.Apagado)
				.IsRequired()
				.IsFixedLength()
				.HasMaxLength(1);

			// Table & Column Mappings
			this.ToTable("REFERENCIAS", "Firebird");
			this.Property(t => t.Codigo).HasColumnName("CODIGO");
			this.Property(t => t.ChaveEstrangeira).HasColumnName("CHAVEESTRANGEIRA");
			this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
			this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
			this.Property(t => t.Apagado).HasColumnName("APAGADO");
			this.Property(t => t.Latitude).HasColumnName("LATITUDE");
			this.Property(t => t.Longitude).HasColumnName("LONGITUDE");
			this.Property(t => t.Raio).HasColumnName("RAIO");
			this.Property(t => t.CodigoTipoReferencia).HasColumnName("CODIGOTIPOREFERNCIA");
			this.Property(t => t.Contato).HasColumnName("CONTATO");
			this.Property(t => t.Telefone).HasColumnName("CONTATO_FONE");
			this.Property(t => t.Endereco).HasColumnName("ENDERECO");
			this.Property(t => t.Bairro).HasColumnName("BAIRRO");
			this.Property(t => t.Cidade).HasColumnName("CIDADE");
			this.Property(t => t.Observacao).HasColumnName("OBSERVACAO");

		}
	}

}
