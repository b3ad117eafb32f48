/*
 * Maps EnlaceDesvio to LINHAS_ENLACES_DESVIOS in the Firebird schema, with an identity key, a
 * required single-character Apagado column and two relationships: its Pontos through their
 * CodigoDesvio, and its parent LinhaEnlace through CodigoEnlace.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.Operacao.Entidades;

namespace Contexto.Operacao.Mapping
{
	public class EnlacesDesviosMap : EntityTypeConfiguration<EnlaceDesvio>
	{
		public EnlacesDesviosMap()
		{
			// Primary Key
			this.HasKey(t => t.Codigo);

			// Properties
			this.Property(t => t.Codigo)
				.HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

			this.Property(t => t.Apagado)
				.IsRequired()
				.IsFixedLength()
				.HasMaxLength(1);

			// WithRequired means a point cannot exist without its Desvio; CodigoPontoInicial and
			// CodigoPontoFinal get columns below but no relationship here.
			this.HasMany(i => i.Pontos)
				.WithRequired(t => t.Desvio)
				.HasForeignKey(i => i.CodigoDesvio);
				
			this.HasRequired(t => t.LinhaEnlace)
				.WithMany(t => t.EnlacesDesvios)
				.HasForeignKey(d => d.CodigoEnlace);

			// Table & Column Mappings
			this.ToTable("LINHAS_ENLACES_DESVIOS", "Firebird");
			this.Property(t => t.Codigo).HasColumnName("CODIGO");
			this.Property(t => t.CodigoEnlace).HasColumnName("CODIGO_ENLACE");
			this.Property(t => t.CodigoPontoInicial).HasColumnName("CODIGO_PONTO_INICIAL");
			this.Property(t => t.CodigoPontoFinal).HasColumnName("CODIGO_PONTO_FINAL");
			this.Property(t => t.Apagado).HasColumnName("APAGADO");
			this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
		}
	}
}
