/*
 * Maps PeriodoVisitaAgenda onto table PERIODOS_VISITA_AGENDA in schema Firebird. Besides the
 * generated key and two code columns, it holds a deletion flag and one flag per weekday, Domingo
 * through Sabado, all configured alike as required single-character columns.
 */
using System.Data.Entity.ModelConfiguration;

namespace Contexto.EditorRotas.Mapping
{
	public class PeriodoVisitaAgendaMap: EntityTypeConfiguration<Entidades.PeriodoVisitaAgenda>
	{
		public PeriodoVisitaAgendaMap()
		{
			// Primary Key
			this.HasKey(t => t.Codigo);	
			// The database generates Codigo on insert, so a new row has its key only after
			// SaveChanges.
			this.Property(t => t.Codigo)
				.HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
			// Properties
			this.Property(t => t.Apagado)
				.IsRequired()
				.IsFixedLength()
				.HasMaxLength(1);

			// Each weekday flag repeats the Apagado rules: IsRequired rejects null at validation,
			// and HasMaxLength(1) rejects longer strings, so "AB" fails before reaching the
			// database.
			this.Property(t => t.Domingo)
				.IsRequired()
				.IsFixedLength()
				.HasMaxLength(1);

			this.Property(t => t.Segunda)
				.IsRequired()
				.IsFixedLength()
				.HasMaxLength(1);

			this.Property(t => t.Terca)
				.IsRequired()
				.IsFixedLength()
				.HasMaxLength(1);

			this.Property(t => t.Quarta)
				.IsRequired()
				.IsFixedLength()
				.HasMaxLength(1);

			this.Property(t => t.Quinta)
				.IsRequired()
				.IsFixedLength()
				.HasMaxLength(1);

			this.Property(t => t.Sexta)
				.IsRequired()
				.IsFixedLength()
				.HasMaxLength(1);

			this.Property(t => t.Sabado)
				.IsRequired()
				.IsFixedLength()
				.HasMaxLength(1);

			// Table & Column Mappings
			this.ToTable("PERIODOS_VISITA_AGENDA", "Firebird");
			this.Property(t => t.Codigo).HasColumnName("CODIGO");
			// CodigoPeriodo and CodigoPeriodoVisita are plain columns; this map configures no
			// relationship for them.
			this.Property(t => t.CodigoPeriodo).HasColumnName("CODIGOPERIODO");
			this.Property(t => t.CodigoPeriodoVisita).HasColumnName("CODIGOPERIODOVISITA");
			this.Property(t => t.Apagado).HasColumnName("APAGADO");
			this.Property(t => t.Domingo).HasColumnName("DOMINGO");
			this.Property(t => t.Segunda).HasColumnName("SEGUNDA");
			this.Property(t => t.Terca).HasColumnName("TERCA");
			this.Property(t => t.Quarta).HasColumnName("QUARTA");
			this.Property(t => t.Quinta).HasColumnName("QUINTA");
			this.Property(t => t.Sexta).HasColumnName("SEXTA");
			this.Property(t => t.Sabado).HasColumnName("SABADO");
		}
	}

}
