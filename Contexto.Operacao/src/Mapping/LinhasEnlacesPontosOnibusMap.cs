/*
 * Maps LinhaEnlacePontoOnibus onto LINHAS_ENLACES_PONTOS_ONIBUS in the Firebird schema; each row
 * must belong to one LinhaEnlace through CodigoEnlace and appears in its LinhasEnlacesPontosOnibus
 * collection.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.Operacao.Entidades;

namespace Contexto.Operacao.Mapping
{
	public class LinhasEnlacesPontosOnibusMap : EntityTypeConfiguration<LinhaEnlacePontoOnibus>
	{
		public LinhasEnlacesPontosOnibusMap()
		{
			// Primary Key
			this.HasKey(t => t.Codigo);

			// Properties
			this.Property(t => t.Codigo)
				.HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

			// Table & Column Mappings
			this.ToTable("LINHAS_ENLACES_PONTOS_ONIBUS", "Firebird");
			this.Property(t => t.Codigo).HasColumnName("CODIGO");
			this.Property(t => t.CodigoEnlace).HasColumnName("CODIGOENLACE");
			this.Property(t => t.CodigoGrupoEntidade).HasColumnName("CODIGOGRUPOENTIDADE");
			this.Property(t => t.Sequencia).HasColumnName("SEQUENCIA");
			this.Property(t => t.Distancia).HasColumnName("DISTANCIA");
			// This column is DISTANCIA_PERCENTUAL with an underscore, while the itinerary map uses
			// DISTANCIAPERCENTUAL, so the two cannot share one naming rule.
			this.Property(t => t.DistanciaPercentual).HasColumnName("DISTANCIA_PERCENTUAL");

			// Relationships
			this.HasRequired(t => t.LinhaEnlace)
				.WithMany(t => t.LinhasEnlacesPontosOnibus)
				.HasForeignKey(d => d.CodigoEnlace);

		}
	}
}
