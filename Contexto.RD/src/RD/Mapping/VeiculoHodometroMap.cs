/*
 * Configures Entity Framework to store VeiculoHodometro rows in the VEICULOS_HODOMETROS table of
 * the Firebird schema, with a database-generated key and each property mapped to a named column.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.RD.Entidades;

namespace Contexto.RD.Mapping
{
    /// <summary>
    /// Maps the odometer readings and accumulated pulses of each vehicle to VEICULOS_HODOMETROS.
    /// </summary>
    public class VeiculoHodometroMap : EntityTypeConfiguration<VeiculoHodometro>
    {
        public VeiculoHodometroMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("VEICULOS_HODOMETROS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // CodigoVeiculo is mapped only as a plain column, and no relationship to a vehicle is
            // configured here.
            this.Property(t => t.CodigoVeiculo).HasColumnName("CODIGOVEICULO");
            this.Property(t => t.DataHora).HasColumnName("DATAHORA");
            this.Property(t => t.Hodometro).HasColumnName("HODOMETRO");
            // The column name adds an underscore that the property name lacks.
            this.Property(t => t.PulsosAcumulados).HasColumnName("PULSOS_ACUMULADOS");
        }
    }
}
