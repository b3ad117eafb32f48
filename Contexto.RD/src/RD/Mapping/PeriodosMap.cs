using Contexto.RD.Entidades;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.RD.Mapping
{
    /// <summary>
    /// Maps a time period of a company and operation to PERIODOS.
    /// </summary>
    public class PeriodosMap : EntityTypeConfiguration<Periodos>
    {
        public PeriodosMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Apagado is a required one-character flag, so rows are marked rather than removed and
            // queries must filter on it.
            this.Property(t => t.Apagado)
                .IsRequired()
                .HasMaxLength(1)
                .IsFixedLength();

            // TipoPeriodo is stored as a single fixed character and cannot be null.
            this.Property(t => t.TipoPeriodo)
                .IsRequired()
                .HasMaxLength(1)
                .IsFixedLength();

            this.Property(t => t.Descricao)
                .HasMaxLength(64);

            // CorPeriodo is limited to 64 characters, like Descricao.
            this.Property(t => t.CorPeriodo).HasMaxLength(64);
            // Table & Column Mappings
            this.ToTable("PERIODOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.Inicio).HasColumnName("INICIO");
            this.Property(t => t.Fim).HasColumnName("FIM");
            // Duracao is mapped separately from Inicio and Fim, so nothing here keeps it
            // consistent with them.
            this.Property(t => t.Duracao).HasColumnName("DURACAO");
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.CodigoOperacoes).HasColumnName("CODIGOOPERACOES");
            this.Property(t => t.TipoPeriodo).HasColumnName("TIPOPERIODO");
            this.Property(t => t.CorPeriodo).HasColumnName("COR_PERIODO"); 
        }
        }
}
