using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.Veiculos.Entidades;

namespace Contexto.Veiculos.Mapping
{
    /// <summary>
    /// Maps sensor status readings; a device can have many, reached through
    /// Dispositivo.StatusSensores.
    /// </summary>
    public class DispositivosStatusSensoresMap : EntityTypeConfiguration<DispositivoStatusSensores>
    {
        public DispositivosStatusSensoresMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);
            // Identity key, so readings can be inserted without choosing a Codigo.
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("DISPOSITIVOS_STATUS_SENSORES", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoDispositivo).HasColumnName("CODIGODISPOSITIVO");
            this.Property(t => t.StatusSensor1).HasColumnName("STATUS_SENSOR1");
            this.Property(t => t.StatusSensor2).HasColumnName("STATUS_SENSOR2");
            this.Property(t => t.StatusSensor3).HasColumnName("STATUS_SENSOR3");
            // The property name and column name differ here, so renaming either one needs this
            // line kept in step.
            this.Property(t => t.StatusSensorMovimento).HasColumnName("STATUS_SENSOR_MOV");

            // Relationships
            this.HasRequired(t => t.Dispositivo)
                .WithMany(t => t.StatusSensores)
                .HasForeignKey(m => m.CodigoDispositivo);
        }
    }
}
