/*
 * Maps RastreamentoPeriodico entities to the RASTREAMENTO_PERIODICO table in the Firebird schema.
 * Each row pairs a vehicle and device code with a timestamp, coordinates, speed, signal values and
 * address text. The key is generated by the database, a few text columns get length limits, and
 * every property gets an explicit column name.
 */
using Contexto.Setores.Entidades;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Setores.Mapping
{
    public class RastreamentoPeriodicoMap : EntityTypeConfiguration<RastreamentoPeriodico>
    {
        public RastreamentoPeriodicoMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Parado is the only required text column here; the address fields below may be null.
            this.Property(t => t.Parado)
                .IsRequired()
                .HasMaxLength(1)
                .IsFixedLength();

            // UF is fixed at two characters and nullable, and as a fixed-length column a shorter
            // value such as a single letter is padded with a space when the database stores it.
            this.Property(t => t.UF)
                .HasMaxLength(2)
                .IsFixedLength();

            this.Property(t => t.Endereco)
                .HasMaxLength(64);

            this.Property(t => t.Bairro)
                .HasMaxLength(64);

            this.Property(t => t.Cidade)
                .HasMaxLength(64);

            // Table & Column Mappings
            this.ToTable("RASTREAMENTO_PERIODICO", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoVeiculo).HasColumnName("CODIGOVEICULO");
            this.Property(t => t.CodigoDispositivo).HasColumnName("CODIGODISPOSITIVO");
            this.Property(t => t.DataHora).HasColumnName("DATAHORA");
            // Longitude, Latitude, Velocidade and the other numeric columns have no facets, so
            // their precision and nullability follow Entity Framework conventions for their CLR
            // types.
            this.Property(t => t.Longitude).HasColumnName("LONGITUDE");
            this.Property(t => t.Latitude).HasColumnName("LATITUDE");
            this.Property(t => t.Velocidade).HasColumnName("VELOCIDADE");
            this.Property(t => t.SinalCelular).HasColumnName("SINALCELULAR");
            this.Property(t => t.SinalGPS).HasColumnName("SINALGPS");
            this.Property(t => t.DataHoraInsercao).HasColumnName("DATAHORA_INSERCAO");
            this.Property(t => t.Parado).HasColumnName("PARADO");
            this.Property(t => t.Direcao).HasColumnName("DIRECAO");
            this.Property(t => t.Endereco).HasColumnName("ENDERECO");
            this.Property(t => t.Bairro).HasColumnName("BAIRRO");
            this.Property(t => t.Cidade).HasColumnName("CIDADE");
            this.Property(t => t.UF).HasColumnName("UF");
            // Hodometro1 and Hodometro2 map to HODOMETRO and HODOMETRO_SOBRA; the numeric suffixes
            // in the property names do not appear in the column names.
            this.Property(t => t.Hodometro1).HasColumnName("HODOMETRO");
            this.Property(t => t.Hodometro2).HasColumnName("HODOMETRO_SOBRA");
            this.Property(t => t.Horimetro).HasColumnName("HORIMETRO");
            this.Property(t => t.Tipo).HasColumnName("TIPO");
        }
    }
}
