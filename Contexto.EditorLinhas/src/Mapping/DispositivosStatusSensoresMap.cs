using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.EditorLinhas.Entidades;

namespace Contexto.EditorLinhas.Mapping
{
    public class DispositivosStatusSensoresMap : EntityTypeConfiguration<DispositivoStatusSensores>
    {
        public DispositivosStatusSensoresMap()
        {
            this.HasKey(t => t.Codigo);

            // Identity here, unlike Dispositivos, whose Codigo is supplied by the caller.
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            this.ToTable("DISPOSITIVOS_STATUS_SENSORES", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoDispositivo).HasColumnName("CODIGODISPOSITIVO");
            this.Property(t => t.StatusSensor1).HasColumnName("STATUS_SENSOR1");
            this.Property(t => t.StatusSensor2).HasColumnName("STATUS_SENSOR2");
            this.Property(t => t.StatusSensor3).HasColumnName("STATUS_SENSOR3");
            this.Property(t => t.StatusSensorMovimento).HasColumnName("STATUS_SENSOR_MOV");

            // Each status row must reference an existing Dispositivo. Nothing here limits one
            // Dispositivo to a single status row.
            this.HasRequired(t => t.Dispositivo)
                .WithMany(t => t.StatusSensores)
                .HasForeignKey(m => m.CodigoDispositivo);
        }
    }
}
