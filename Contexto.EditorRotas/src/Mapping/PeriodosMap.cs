/*
 * Maps Periodos onto table PERIODOS in schema Firebird: a generated key, two required
 * one-character flags, and optional Descricao and CorPeriodo strings of up to 64 characters.
 */
using System.Data.Entity.ModelConfiguration;

namespace Contexto.EditorRotas.Mapping
{
	public class PeriodosMap: EntityTypeConfiguration<Entidades.Periodos>
	{
		public PeriodosMap()
		{
			// Primary Key
			this.HasKey(t => t.Codigo);	
			this.Property(t => t.Codigo)
				.HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
			// Properties
			this.Property(t => t.Apagado)
				.IsRequired()
				.IsFixedLength()
				.HasMaxLength(1);

			this.Property(t => t.TipoPeriodo)
				.IsRequired()
				.IsFixedLength()
				.HasMaxLength(1);

			this.Property(t => t.Descricao)
				.HasMaxLength(64);

			// Without IsRequired, CorPeriodo may be null, but a 65-character value fails
			// validation on save.
			this.Property(t => t.CorPeriodo)
				.HasMaxLength(64);

			// Table & Column Mappings
			this.ToTable("PERIODOS", "Firebird");
			this.Property(t => t.Codigo).HasColumnName("CODIGO");
			this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
			// Inicio, Fim and Duracao get only column names here; their types come from the
			// entity's own properties.
			this.Property(t => t.Inicio).HasColumnName("INICIO");
			this.Property(t => t.Fim).HasColumnName("FIM");
			this.Property(t => t.Duracao).HasColumnName("DURACAO");
			this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
			this.Property(t => t.Apagado).HasColumnName("APAGADO");
			this.Property(t => t.CodigoOperacoes).HasColumnName("CODIGOOPERACOES");
			this.Property(t => t.TipoPeriodo).HasColumnName("TIPOPERIODO");
			// Unlike the other columns, this name has an underscore, COR_PERIODO, rather than
			// being the property name in upper case.
			this.Property(t => t.CorPeriodo).HasColumnName("COR_PERIODO");
		}
	}

}
