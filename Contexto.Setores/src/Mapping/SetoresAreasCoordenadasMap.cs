/*
 * Maps SetorAreaCoordenada onto SETORES_AREAS_COORDENADAS in the Firebird schema. It uses a
 * database-generated Codigo key and plain column bindings for the area code and the latitude and
 * longitude.
 */
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Setores.Mapping
{
    public class SetoresAreasCoordenadasMap : EntityTypeConfiguration<Entidades.SetorAreaCoordenada>
    {
        public SetoresAreasCoordenadasMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            // Properties
            Property(t => t.Codigo).HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            
            // Table & Column Mappings
            ToTable("SETORES_AREAS_COORDENADAS", "Firebird");

            #region Firebird
            Property(t => t.Codigo).HasColumnName("CODIGO");
            // CodigoArea is only mapped as a column here. No relationship to SetorArea is declared
            // in this configuration, so EF does not treat it as a navigation foreign key from this
            // side.
            Property(t => t.CodigoArea).HasColumnName("CODIGOAREA");
            Property(t => t.Latitude).HasColumnName("LATITUDE");
            Property(t => t.Longitude).HasColumnName("LONGITUDE");
            #endregion
        }
    }
}
