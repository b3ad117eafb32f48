/*
 * Maps the entity that ties a vehicle-device assignment to a periodic tracking record onto
 * VEICULOSDISPOSITIVOS_PERIODICO in the Firebird schema. The mapping has a database-generated key
 * and two required relationships.
 */
namespace Contexto.CadastroFormas.Mapping
{
    using System.Data.Entity.ModelConfiguration;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using Contexto.CadastroFormas.Entidades;

    public class VeiculoDispositivoPeriodicoMap : EntityTypeConfiguration<VeiculoDispositivoPeriodico>
    {
        public VeiculoDispositivoPeriodicoMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);


            // Table & Column Mappings
            this.ToTable("VEICULOSDISPOSITIVOS_PERIODICO", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoVeiculoDispositivo).HasColumnName("CODIGOVEICULODISPOSITIVO");
            this.Property(t => t.CodigoUltimoPeriodico).HasColumnName("CODIGOULTIMOPERIODICO");

            // Relationships
            this.HasRequired(t => t.VeiculoDispositivo)
                .WithMany(t => t.VeiculoDispositivoPeriodico)
                .HasForeignKey(d => d.CodigoVeiculoDispositivo);

            // CodigoUltimoPeriodico is the foreign key to the periodic tracking record, so each
            // row must point at one existing record. That record lists the rows that reference it
            // in its VeiculoDispositivoPeriodico collection.
            this.HasRequired(t => t.RastreamentoPeriodico)
                .WithMany(t => t.VeiculoDispositivoPeriodico)
                .HasForeignKey(d => d.CodigoUltimoPeriodico);

        }
    }
}
