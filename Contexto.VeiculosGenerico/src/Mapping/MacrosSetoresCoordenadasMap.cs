/*
 * Entity Framework configuration mapping MacroSetorCoordenada to the MACROSETORES_COORDENADAS
 * table in the "Firebird" schema, with uppercase column names.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.VeiculosGenerico.Entidades;

namespace Contexto.VeiculosGenerico.Mapping
{
    public class MacrosSetoresCoordenadasMap : EntityTypeConfiguration<MacroSetorCoordenada>
    {
        public MacrosSetoresCoordenadasMap()
        {
            HasKey(t => t.Codigo);
            // Codigo is database-generated, so EF omits it on insert and reads the generated value
            // back after saving.
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            ToTable("MACROSETORES_COORDENADAS", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoMacroSetor).HasColumnName("CODIGOMACROSETOR");
            Property(t => t.Latitude).HasColumnName("LATITUDE");
            Property(t => t.Longitude).HasColumnName("LONGITUDE");
        }
    }
}
