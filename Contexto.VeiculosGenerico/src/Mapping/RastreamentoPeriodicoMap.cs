/*
 * Maps the RastreamentoPeriodico entity to RASTREAMENTO_PERIODICO in the Firebird schema and ties
 * each row to one vehicle and one device. Key and column facets come first, then
 * property-to-column names, then the two relationships; every call adds to the same configuration,
 * so a property such as Codigo can be configured in more than one place. Most column names are the
 * property name in upper case, but a few differ, so the property name alone does not give the
 * column.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.VeiculosGenerico.Entidades;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.VeiculosGenerico.Mapping
{
    public class RastreamentoPeriodicoMap : EntityTypeConfiguration<RastreamentoPeriodico>
    {
        public RastreamentoPeriodicoMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Codigo is filled by the database on insert; Entity Framework sends no value for it
            // and reads the generated one back after saving.
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            this.Property(t => t.Parado).IsRequired().IsFixedLength().HasMaxLength(1);

            // UF holds exactly two characters, while the address fields below are variable length
            // up to 64.
            this.Property(t => t.UF).IsFixedLength().HasMaxLength(2);

            this.Property(t => t.Endereco).HasMaxLength(64);

            this.Property(t => t.Bairro).HasMaxLength(64);

            this.Property(t => t.Cidade).HasMaxLength(64);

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

            // The odometer properties do not share their column names: Hodometro1 reads HODOMETRO
            // and Hodometro2 reads HODOMETRO_SOBRA.
            this.Property(t => t.Hodometro1).HasColumnName("HODOMETRO");

            this.Property(t => t.Hodometro2).HasColumnName("HODOMETRO_SOBRA");

            this.Property(t => t.Horimetro).HasColumnName("HORIMETRO");

            this.Property(t => t.Tipo).HasColumnName("TIPO");

            // Relationships
            this.HasRequired(t => t.Veiculo)
                .WithMany(t => t.RastreamentoPeriodico)
                .HasForeignKey(d => d.CodigoVeiculo);

            // Like the vehicle link above, the device link is required: CodigoDispositivo must
            // name a device, and that device's RastreamentoPeriodico collection lists these rows.
            this.HasRequired(t => t.Dispositivo)
                .WithMany(t => t.RastreamentoPeriodico)
                .HasForeignKey(d => d.CodigoDispositivo);
        }
    }
}
