/*
 * Maps PeriodoVisita onto PERIODOS_VISITA in the Firebird schema. It declares three required
 * one-character fixed-length flag columns, a 64-character optional description, a
 * database-generated key and explicit column names for each property.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.Comum.Entidades;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Comum.Mapping
{
    public class PeriodoVisitaMap : EntityTypeConfiguration<PeriodoVisita>
    {
        public PeriodoVisitaMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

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

            // Identity makes EF omit CODIGO on insert and read back the generated value. Placing
            // this before ToTable does not change the result, since all settings are collected
            // before the model is built.
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("PERIODOS_VISITA", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            // The property name is singular but the column is CODIGOOPERACOES, so this explicit
            // name is what binds them; by convention EF would look for a column named
            // CodigoOperacao.
            this.Property(t => t.CodigoOperacao).HasColumnName("CODIGOOPERACOES");
            this.Property(t => t.TipoPeriodo).HasColumnName("TIPOPERIODO");
            this.Property(t => t.Exclusivo).HasColumnName("EXCLUSIVO");
        }
    }
}
