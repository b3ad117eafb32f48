/*
 * Entity Framework 6 configuration that maps SetorTempAreaCoordenada to
 * SETORES_TEMP_AREAS_COORDENADAS in the Firebird schema, with a database-assigned Codigo. Each
 * point is linked to a required parent area whose Coordenadas collection lists it.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.EditorRotas.Entidades;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.EditorRotas.Mapping
{
    class SetorTempAreaCoordenadaMap : EntityTypeConfiguration<SetorTempAreaCoordenada>
    {
        public SetorTempAreaCoordenadaMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            Property(t => t.Codigo)
               .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity); 

            // Table & Column Mappings
            ToTable("SETORES_TEMP_AREAS_COORDENADAS", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(x => x.CodigoAreaTemp).HasColumnName("CODIGO_AREA_TEMP");
            Property(t => t.Latitude).HasColumnName("LATITUDE");
            Property(t => t.Longitude).HasColumnName("LONGITUDE");
            // Sequencia is mapped here, though SetorAreaCoordenada has no such field, and points
            // come back in that order only when a query sorts by it.
            Property(t => t.Sequencia).HasColumnName("SEQUENCIA");

            // Relationships
            HasRequired(t => t.Area)
                .WithMany(t => t.Coordenadas)
                .HasForeignKey(d => d.CodigoAreaTemp);
        }
    }
}
