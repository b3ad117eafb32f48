/*
 * Maps the SensorEmpresa entity to VIEW_SENSORES_EMPRESAS in the Firebird schema, keyed by company
 * code, with for each of three sensors a column description and the texts for its active and
 * inactive states.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.VeiculosGenerico.Entidades;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.VeiculosGenerico.Mapping
{
    public class SensorEmpresaMap : EntityTypeConfiguration<SensorEmpresa>
    {
        public SensorEmpresaMap()
        {
            // Primary Key
            this.HasKey(t => t.CodigoEmpresa);

            // The key property CodigoEmpresa is stored in the column CODIGO and marked as
            // database-generated, so Entity Framework sends no value for it on insert.
            this.Property(t => t.CodigoEmpresa).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("VIEW_SENSORES_EMPRESAS", "Firebird");
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGO");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            // Each sensor number appears in three columns with the suffixes COLUNA, ATIVO and
            // INATIVO, and the property for sensor n always maps to the column with prefix
            // SENSORn.
            this.Property(t => t.DescricaoColunaSensor1).HasColumnName("SENSOR1_COLUNA");
            this.Property(t => t.DescricaoColunaSensor2).HasColumnName("SENSOR2_COLUNA");
            this.Property(t => t.DescricaoColunaSensor3).HasColumnName("SENSOR3_COLUNA");
            this.Property(t => t.DescricaoTextoAtivoSensor1).HasColumnName("SENSOR1_ATIVO");
            this.Property(t => t.DescricaoTextoAtivoSensor2).HasColumnName("SENSOR2_ATIVO");
            this.Property(t => t.DescricaoTextoAtivoSensor3).HasColumnName("SENSOR3_ATIVO");
            this.Property(t => t.DescricaoTextoInativoSensor1).HasColumnName("SENSOR1_INATIVO");
            this.Property(t => t.DescricaoTextoInativoSensor2).HasColumnName("SENSOR2_INATIVO");
            this.Property(t => t.DescricaoTextoInativoSensor3).HasColumnName("SENSOR3_INATIVO");
        }
    }
}
