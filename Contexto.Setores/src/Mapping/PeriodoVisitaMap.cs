/*
 * Maps PeriodoVisita entities to the PERIODOS_VISITA table in the Firebird schema, setting the
 * key, the length facets and the column names in the constructor.
 */
using Contexto.Setores.Entidades;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Setores.Mapping
{
    public class PeriodoVisitaMap : EntityTypeConfiguration<PeriodoVisita>
    {
        public PeriodoVisitaMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties

            this.Property(t => t.Descricao)
                .HasMaxLength(64);

            // Apagado, TipoPeriodo and Exclusivo are required single-character fixed-length
            // columns; which characters they may hold is decided outside this mapping.
            this.Property(t => t.Apagado)
                .IsRequired()
                .HasMaxLength(1)
                .IsFixedLength();

            this.Property(t => t.TipoPeriodo)
                .IsRequired()
                .HasMaxLength(1)
                .IsFixedLength();

            this.Property(t => t.Exclusivo)
                .IsRequired()
                .HasMaxLength(1)
                .IsFixedLength();

            // The identity setting for Codigo comes after the other facets, but calls on the same
            // property add to one configuration, so its position does not change the result.
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);


            // Table & Column Mappings
            this.ToTable("PERIODOS_VISITA", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            // CodigoOperacao is stored in CODIGOOPERACOES, a column name that differs from the
            // property name.
            this.Property(t => t.CodigoOperacao).HasColumnName("CODIGOOPERACOES");
            this.Property(t => t.TipoPeriodo).HasColumnName("TIPOPERIODO");
            this.Property(t => t.Exclusivo).HasColumnName("EXCLUSIVO");
        }
    }
}
