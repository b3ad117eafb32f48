/*
 * Tells Entity Framework how the RastreamentoPeriodico entity is stored in the
 * RASTREAMENTO_PERIODICO table under the Firebird schema. It sets the key, the column sizes, the
 * column names and the two required links to Veiculo and Dispositivo. Everything is configured in
 * the constructor, so the settings are in place as soon as the object is built.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.CadastroFormas.Entidades;

namespace Contexto.CadastroFormas.Mapping
{
    public class RastreamentoPeriodicoMap: EntityTypeConfiguration<RastreamentoPeriodico>
    {
        public RastreamentoPeriodicoMap()
        {
            // Codigo is the primary key. With the identity option below, inserts leave it out, and
            // Entity Framework reads back the value the database assigns after saving.
            this.HasKey(t => t.Codigo);

            // Database generated config property: Codigo
            this
                .Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Parado is a required, fixed-width column of at most one character. A null value is
            // rejected by validation before saving.
            this.Property(t => t.Parado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);
            this.Property(t => t.UF)
                .IsFixedLength()
                .HasMaxLength(2);
            this.Property(t => t.UF)
                .IsFixedLength()
                .HasMaxLength(2);
            // The address parts are each capped at 64 characters, and a longer string fails
            // validation on save.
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
            // Property and column names differ here: Hodometro1 is stored in HODOMETRO and
            // Hodometro2 in HODOMETRO_SOBRA. Renaming either side must keep this pairing.
            this.Property(t => t.Hodometro1).HasColumnName("HODOMETRO");
            this.Property(t => t.Hodometro2).HasColumnName("HODOMETRO_SOBRA");
            this.Property(t => t.Horimetro).HasColumnName("HORIMETRO");
            this.Property(t => t.Tipo).HasColumnName("TIPO");

            // Relationships
             this.HasRequired(t => t.Veiculo)
                .WithMany(t => t.RastreamentoPeriodico)
                .HasForeignKey(d => d.CodigoVeiculo);
            // As with the Veiculo link above, this link is required. CodigoDispositivo is the
            // foreign key, and Dispositivo exposes these rows through its own
            // RastreamentoPeriodico collection.
            this.HasRequired(t => t.Dispositivo)
                .WithMany(t => t.RastreamentoPeriodico)
                .HasForeignKey(d => d.CodigoDispositivo);
           

        }
    }
}
