/*
 * Maps LogotipoEmpresa, the logo of a company, to the database object VIEW_LOGOTIPO_EMPRESAS under
 * schema "Firebird".
 */
using Contexto.Comum.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Comum.Mapping
{
    public class LogotipoEmpresaMap : EntityTypeConfiguration<LogotipoEmpresa>
    {
        public LogotipoEmpresaMap()
        {
            this.HasKey(t => t.CodigoEmpresa);

            // With None, EF generates no key and expects CodigoEmpresa to hold the CODIGO value
            // read from each row.
            this.Property(t => t.CodigoEmpresa)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            this.ToTable("VIEW_LOGOTIPO_EMPRESAS", "Firebird");
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGO");
            this.Property(t => t.Logotipo).HasColumnName("LOGOTIPO");
        }
    }
}
