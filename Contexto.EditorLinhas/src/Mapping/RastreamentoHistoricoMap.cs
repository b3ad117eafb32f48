using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.EditorLinhas.Entidades;

namespace Contexto.EditorLinhas.Mapping
{
    /// <summary>
    /// No relationships are configured here, so CodigoVeiculo, CodigoPendencia and
    /// CodigoDispositivo are plain values that EF neither loads nor checks.
    /// </summary>
    public class RastreamentoHistoricoMap : EntityTypeConfiguration<RastreamentoHistorico>
    {
        public RastreamentoHistoricoMap()
        {
            this.HasKey(t => t.Codigo);

            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Parado and Chuva are required single fixed characters. A null on either fails
            // validation on SaveChanges.
            this.Property(t => t.Parado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);
            this.Property(t => t.Chuva)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.ToTable("RASTREAMENTO_HISTORICO", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoVeiculo).HasColumnName("CODIGOVEICULO");
            this.Property(t => t.DataHora).HasColumnName("DATAHORA");
            this.Property(t => t.Longitude).HasColumnName("LONGITUDE");
            this.Property(t => t.Latitude).HasColumnName("LATITUDE");
            this.Property(t => t.Velocidade).HasColumnName("VELOCIDADE");
            this.Property(t => t.SinalCelular).HasColumnName("SINALCELULAR");
            this.Property(t => t.SinalGps).HasColumnName("SINALGPS");
            this.Property(t => t.CodigoPendencia).HasColumnName("CODIGO_PENDENCIA");
            this.Property(t => t.Parado).HasColumnName("PARADO");
            this.Property(t => t.CodigoDispositivo).HasColumnName("CODIGODISPOSITIVO");
            this.Property(t => t.Frenagem).HasColumnName("FRENAGEM");
            this.Property(t => t.GiroMotor).HasColumnName("GIROMOTOR");
            this.Property(t => t.Temperatura).HasColumnName("TEMPERATURA");
            this.Property(t => t.TempoMovimento).HasColumnName("TEMPOMOVIMENTO");
            this.Property(t => t.Chuva).HasColumnName("CHUVA");
            // AbriuPorta and FechouPorta map to ABERTURA_PORTA and FECHAMENTO_PORTA. The property
            // names do not match the columns.
            this.Property(t => t.AbriuPorta).HasColumnName("ABERTURA_PORTA");
            this.Property(t => t.FechouPorta).HasColumnName("FECHAMENTO_PORTA");
        }
    }
}
