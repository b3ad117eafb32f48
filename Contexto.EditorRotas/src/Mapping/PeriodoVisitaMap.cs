/*
 * Maps PeriodoVisita onto table PERIODOS_VISITA in schema Firebird, with a generated key, an
 * optional Descricao of up to 64 characters and three required one-character flags.
 */
using System.Data.Entity.ModelConfiguration;

namespace Contexto.EditorRotas.Mapping
{
	public class PeriodoVisitaMap: EntityTypeConfiguration<Entidades.PeriodoVisita>
	{
		public PeriodoVisitaMap()
		{
			// Primary Key
			this.HasKey(t => t.Codigo);
			// Properties
			this.Property(t => t.Descricao)
				.HasMaxLength(64);

			this.Property(t => t.Apagado)
				.IsRequired()
				.IsFixedLength()
				.HasMaxLength(1);

			this.Property(t => t.TipoPeriodo)
				.IsRequired()
				.IsFixedLength()
				.HasMaxLength(1);

			this.Property(t => t.Exclusivo)
				.IsRequired()
				.IsFixedLength()
				.HasMaxLength(1);
			// The key's identity option comes after the other properties, which is harmless
			// because EF builds the model only after the whole constructor has run.
			this.Property(t => t.Codigo)
				.HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
			// Table & Column Mappings
			this.ToTable("PERIODOS_VISITA", "Firebird");
			this.Property(t => t.Codigo).HasColumnName("CODIGO");
			this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
			this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
			this.Property(t => t.Apagado).HasColumnName("APAGADO");
			// The column name is plural, CODIGOOPERACOES, while the property is singular; renaming
			// either side must keep this pairing.
			this.Property(t => t.CodigoOperacao).HasColumnName("CODIGOOPERACOES");
			this.Property(t => t.TipoPeriodo).HasColumnName("TIPOPERIODO");
			this.Property(t => t.Exclusivo).HasColumnName("EXCLUSIVO");
		}
	}

}
