/*
 * Maps timed position and sensor samples to RASTREAMENTO_HISTORICO in the Firebird schema. The key
 * is generated by the database, two one-character flag columns are required, and each remaining
 * reading has its own column. No relationships are configured, so CodigoVeiculo, CodigoPendencia
 * and CodigoDispositivo are plain columns that EF does not enforce.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.DemandaTarefa.Entidades;

namespace Contexto.DemandaTarefa.Mapping
{
    public class RastreamentoHistoricoMap : EntityTypeConfiguration<RastreamentoHistorico>
    {
        public RastreamentoHistoricoMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            // Properties
            Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Required, fixed length and a maximum length of 1 make this a one-character column,
            // and EF validation rejects a null or longer value on save.
            Property(t => t.Parado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // Same one-character required rule as Parado.
            Property(t => t.Chuva)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);
            
            // Table & Column Mappings
            ToTable("RASTREAMENTO_HISTORICO", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            // Most columns drop the underscores, for example CodigoVeiculo becomes CODIGOVEICULO,
            // while CodigoPendencia keeps them as CODIGO_PENDENCIA.
            Property(t => t.CodigoVeiculo).HasColumnName("CODIGOVEICULO");
            Property(t => t.DataHora).HasColumnName("DATAHORA");
            Property(t => t.Longitude).HasColumnName("LONGITUDE");
            Property(t => t.Latitude).HasColumnName("LATITUDE");
            Property(t => t.Velocidade).HasColumnName("VELOCIDADE");
            Property(t => t.SinalCelular).HasColumnName("SINALCELULAR");
            Property(t => t.SinalGps).HasColumnName("SINALGPS");
            Property(t => t.CodigoPendencia).HasColumnName("CODIGO_PENDENCIA");
            Property(t => t.Parado).HasColumnName("PARADO");
            Property(t => t.CodigoDispositivo).HasColumnName("CODIGODISPOSITIVO");
            Property(t => t.Frenagem).HasColumnName("FRENAGEM");
            Property(t => t.GiroMotor).HasColumnName("GIROMOTOR");
            Property(t => t.Temperatura).HasColumnName("TEMPERATURA");
            Property(t => t.TempoMovimento).HasColumnName("TEMPOMOVIMENTO");
            Property(t => t.Chuva).HasColumnName("CHUVA");
            // Here the names differ outright: AbriuPorta maps to ABERTURA_PORTA and FechouPorta to
            // FECHAMENTO_PORTA.
            Property(t => t.AbriuPorta).HasColumnName("ABERTURA_PORTA");
            Property(t => t.FechouPorta).HasColumnName("FECHAMENTO_PORTA");
        }
    }
}
