/*
 * Maps RastreamentoHistorico to the RASTREAMENTO_HISTORICO table in the Firebird schema. Its
 * columns carry position, speed, signal, engine, door, odometer and consumption values. No
 * relationships are declared, so CodigoVeiculo, CodigoDispositivo and CodigoPendencia are plain
 * columns with no navigation properties.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.Operacao.Entidades;

namespace Contexto.Operacao.Mapping
{
    public class RastreamentosHistoricosMap : EntityTypeConfiguration<RastreamentoHistorico>
    {
        public RastreamentosHistoricosMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // The database generates CODIGO on insert, and EF reads it back after saving rather
            // than sending it.
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // PARADO is a required fixed-length column of one character. Null is rejected, and a
            // value such as "SN" is too long, so the flag must be stored as exactly one character.
            this.Property(t => t.Parado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // CHUVA follows the same required single-character rule as PARADO.
            this.Property(t => t.Chuva)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // Table & Column Mappings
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
            // Property and column names diverge here: AbriuPorta maps ABERTURA_PORTA and
            // FechouPorta maps FECHAMENTO_PORTA, so searching by the property name will not find
            // the column.
            this.Property(t => t.AbriuPorta).HasColumnName("ABERTURA_PORTA");
            this.Property(t => t.FechouPorta).HasColumnName("FECHAMENTO_PORTA");
            this.Property(t => t.Hodometro).HasColumnName("HODOMETRO");
            this.Property(t => t.HodometroSobra).HasColumnName("HODOMETRO_SOBRA");
            this.Property(t => t.ConsumoAbsoluto).HasColumnName("CONSUMO_ABSOLUTO");
        }
    }
}
