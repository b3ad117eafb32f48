/*
 * Maps Periodos onto PERIODOS in the Firebird schema. It sets a database-generated key, required
 * one-character fixed-length Apagado and TipoPeriodo flags, two 64-character optional text
 * columns, and explicit column names for every property.
 */
using Contexto.Comum.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Comum.Mapping
{
    public class PeriodosMap : EntityTypeConfiguration<Periodos>
    {
        public PeriodosMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Both flags must be non-null and at most one character long; EF validation rejects a
            // null or longer value on SaveChanges before any SQL is sent.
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

            // CorPeriodo shares the 64-character cap with Descricao but is not marked required, so
            // null is allowed.
            this.Property(t => t.CorPeriodo)
             .HasMaxLength(64);

            // Table & Column Mappings
            this.ToTable("PERIODOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            // Inicio, Fim and Duracao carry no facets here, so their column types come from EF
            // conventions for their CLR types. This mapping neither derives Duracao from Inicio
            // and Fim nor checks that the three agree.
            this.Property(t => t.Inicio).HasColumnName("INICIO");
            this.Property(t => t.Fim).HasColumnName("FIM");
            this.Property(t => t.Duracao).HasColumnName("DURACAO");
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.CodigoOperacoes).HasColumnName("CODIGOOPERACOES");
            this.Property(t => t.TipoPeriodo).HasColumnName("TIPOPERIODO");
            this.Property(t => t.CorPeriodo).HasColumnName("COR_PERIODO");
        }
    }
}
