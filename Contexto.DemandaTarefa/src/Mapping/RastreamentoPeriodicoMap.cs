/*
 * Maps RastreamentoPeriodico records, which hold position, speed, signal and address fields, onto
 * the RASTREAMENTO_PERIODICO table in the Firebird schema. The constructor sets a
 * database-generated key, limits the lengths of the flag and address strings and gives each
 * property its column. It wires two relationships: each record belongs to one Veiculo through
 * CODIGOVEICULO, and many VeiculoDispositivoPeriodico rows can point back at a record through
 * their CodigoUltimoPeriodico.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.DemandaTarefa.Entidades;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.DemandaTarefa.Mapping
{
    public class RastreamentoPeriodicoMap : EntityTypeConfiguration<RastreamentoPeriodico>
    {
        public RastreamentoPeriodicoMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Autoincremento
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Properties
            this.Property(t => t.Parado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // UF is stored as a fixed-length string of at most two characters.
            this.Property(t => t.UF)
                .IsFixedLength()
                .HasMaxLength(2);

            this.Property(t => t.UF)
                .IsFixedLength()
                .HasMaxLength(2);

            // Endereco, Bairro and Cidade are each capped at 64 characters. A longer value fails
            // Entity Framework validation when changes are saved.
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
            // The property names do not follow the column names here: Hodometro1 reads HODOMETRO
            // and Hodometro2 reads HODOMETRO_SOBRA. Keep these two lines paired when renaming
            // either side.
            this.Property(t => t.Hodometro1).HasColumnName("HODOMETRO");
            this.Property(t => t.Hodometro2).HasColumnName("HODOMETRO_SOBRA");
            this.Property(t => t.Horimetro).HasColumnName("HORIMETRO");
            this.Property(t => t.Tipo).HasColumnName("TIPO");

            // Relationships
            this.HasRequired(t => t.Veiculo)
               .WithMany(t => t.RastreamentoPeriodico)
               .HasForeignKey(d => d.CodigoVeiculo);

            // WithRequired takes no argument, so the dependent side has no navigation back to this
            // record. Its CodigoUltimoPeriodico must hold the code of an existing record, and
            // VeiculoDispositivoPeriodico collects every row that points at this one.
            this.HasMany(t => t.VeiculoDispositivoPeriodico)
               .WithRequired()
               .HasForeignKey(d => d.CodigoUltimoPeriodico);
        }
    }
}
