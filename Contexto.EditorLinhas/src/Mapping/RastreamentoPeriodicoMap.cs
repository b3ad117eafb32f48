/*
 * Maps the RastreamentoPeriodico position record to the RASTREAMENTO_PERIODICO table. It sets a
 * database-generated key, text length limits and one column per property. It also sets two
 * required links, to a Veiculo and to a Dispositivo, and each of these lists its records in a
 * RastreamentoPeriodico collection.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.EditorLinhas.Entidades;

namespace Contexto.EditorLinhas.Mapping
{
    public class RastreamentoPeriodicoMap: EntityTypeConfiguration<RastreamentoPeriodico>
    {
        public RastreamentoPeriodicoMap()
        {
            this.HasKey(t => t.Codigo);

            this
                .Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Parado is required and one character wide. A null value is rejected on save, and a
            // longer string is rejected by the length rule.
            this.Property(t => t.Parado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);
            // UF has a fixed width of two, so a one-letter value is stored padded to two
            // characters.
            this.Property(t => t.UF)
                .IsFixedLength()
                .HasMaxLength(2);
            this.Property(t => t.UF)
                .IsFixedLength()
                .HasMaxLength(2);
            // Endereco, Bairro and Cidade share the 64-character limit, and longer strings fail
            // validation.
            this.Property(t => t.Endereco)
                .HasMaxLength(64);
            this.Property(t => t.Bairro)
                .HasMaxLength(64);
            this.Property(t => t.Cidade)
                .HasMaxLength(64);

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
            // The property and column names differ here: Hodometro1 reads HODOMETRO and Hodometro2
            // reads HODOMETRO_SOBRA. Renaming a property must leave these strings as they are.
            this.Property(t => t.Hodometro1).HasColumnName("HODOMETRO");
            this.Property(t => t.Hodometro2).HasColumnName("HODOMETRO_SOBRA");
            this.Property(t => t.Horimetro).HasColumnName("HORIMETRO");
            this.Property(t => t.Tipo).HasColumnName("TIPO");

             // Both links are required, so CodigoVeiculo and CodigoDispositivo are non-nullable
             // foreign keys. The inverse collections share the name RastreamentoPeriodico on
             // Veiculo and on Dispositivo.
             this.HasRequired(t => t.Veiculo)
                .WithMany(t => t.RastreamentoPeriodico)
                .HasForeignKey(d => d.CodigoVeiculo);
            this.HasRequired(t => t.Dispositivo)
                .WithMany(t => t.RastreamentoPeriodico)
                .HasForeignKey(d => d.CodigoDispositivo);
        }
    }
}
