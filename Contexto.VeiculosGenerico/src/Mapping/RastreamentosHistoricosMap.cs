/*
 * Maps the RastreamentoHistorico entity to RASTREAMENTO_HISTORICO in the Firebird schema. Unlike
 * the periodic tracking map, it declares no relationships, so CodigoVeiculo, CodigoDispositivo and
 * CodigoPendencia are mapped here only as plain columns. Two flags, Parado and Chuva, are required
 * one-character columns; the other properties carry only a column name.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.VeiculosGenerico.Entidades;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.VeiculosGenerico.Mapping
{
    public class RastreamentosHistoricosMap : EntityTypeConfiguration<RastreamentoHistorico>
    {
        public RastreamentosHistoricosMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // The database supplies Codigo on insert, so new rows need no key value set
            // beforehand.
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            this.Property(t => t.Parado).IsRequired().IsFixedLength().HasMaxLength(1);

            // Chuva follows the same one-character, non-null form as Parado.
            this.Property(t => t.Chuva).IsRequired().IsFixedLength().HasMaxLength(1);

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
            // Door flags use column names unlike their property names: AbriuPorta reads
            // ABERTURA_PORTA and FechouPorta reads FECHAMENTO_PORTA.
            this.Property(t => t.AbriuPorta).HasColumnName("ABERTURA_PORTA");
            this.Property(t => t.FechouPorta).HasColumnName("FECHAMENTO_PORTA");
            // DataHoraGMT has its own column, DATAHORA_GMT, separate from DataHora above.
            this.Property(t => t.DataHoraGMT).HasColumnName("DATAHORA_GMT");
            this.Property(t => t.Hodometro).HasColumnName("HODOMETRO");
            this.Property(t => t.HodometroSobra).HasColumnName("HODOMETRO_SOBRA");
            this.Property(t => t.Horimetro).HasColumnName("HORIMETRO");
        }
    }
}
