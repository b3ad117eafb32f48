/*
 * Configures how Entity Framework maps Alarme onto the ALARMES table in the Firebird schema,
 * setting its key, column names, lengths and required flags, and an optional link to
 * OperacaoTecnologia through CodigoOperacoes.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.EditorLinhas.Entidades;

namespace Contexto.EditorLinhas.Mapping
{
	public class AlarmeMap : EntityTypeConfiguration<Alarme>
	{
		public AlarmeMap()
		{
			this.HasKey(t => t.Codigo);

			// The database never generates Codigo, so each new Alarme needs its key set before
			// saving.
			this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
			this.Property(t => t.Descricao).HasMaxLength(250);
			// Modelo and Apagado are required fixed-length columns of one character.
			this.Property(t => t.Modelo).IsRequired().IsFixedLength().HasMaxLength(1);
			this.Property(t => t.Apagado).IsRequired().IsFixedLength().HasMaxLength(1);

			this.ToTable("ALARMES", "Firebird");
			this.Property(t => t.Codigo).HasColumnName("CODIGO");
			this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
			this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
			this.Property(t => t.Modelo).HasColumnName("MODELO");
			this.Property(t => t.Apagado).HasColumnName("APAGADO");
			this.Property(t => t.CodigoTecnologia).HasColumnName("CODIGOTECNOLOGIA");
			this.Property(t => t.CodigoOperacoes).HasColumnName("CODIGOOPERACOES");

			// With CodigoOperacoes null, an alarm has no OperacaoTecnologia. Each
			// OperacaoTecnologia lists its alarms in its Alarme collection.
			this.HasOptional(t => t.OperacaoTecnologia)
				.WithMany(t => t.Alarme)
				.HasForeignKey(d => d.CodigoOperacoes);
		}
	}
}
