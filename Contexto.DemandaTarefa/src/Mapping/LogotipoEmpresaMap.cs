/*
 * Maps LogotipoEmpresa onto VIEW_LOGOTIPO_EMPRESAS in the Firebird schema, keyed by company code.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.DemandaTarefa.Entidades;

namespace Contexto.DemandaTarefa.Mapping
{
    public class LogotipoEmpresaMap : EntityTypeConfiguration<LogotipoEmpresa>
    {
        public LogotipoEmpresaMap()
        {
            // Primary Key
            this.HasKey(t => t.CodigoEmpresa);

            // With None, the key value has to come from the row itself. CodigoEmpresa is read from
            // the column named CODIGO, not CODIGOEMPRESA.
            this.Property(t => t.CodigoEmpresa).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            // Table & Column Mappings
            this.ToTable("VIEW_LOGOTIPO_EMPRESAS", "Firebird");
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGO");
            this.Property(t => t.Logotipo).HasColumnName("LOGOTIPO");
        }
    }
}
