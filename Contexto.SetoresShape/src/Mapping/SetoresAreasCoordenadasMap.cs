/*
 * Configures Entity Framework to store each SetorAreaCoordenada in the Firebird schema, keyed by a
 * database-generated Codigo, with each column name given explicitly.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.SetoresShape.Entidades;

namespace Contexto.SetoresShape.Mapping
{
    /// <summary>
    /// Maps SetorAreaCoordenada onto SETORES_AREAS_COORDENADAS, one vertex of an area per row.
    /// </summary>
    public class SetoresAreasCoordenadasMap : EntityTypeConfiguration<SetorAreaCoordenada>
    {
        public SetoresAreasCoordenadasMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);
            // Identity makes the database assign Codigo on insert, so a value set on a new entity
            // is not stored.
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("SETORES_AREAS_COORDENADAS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // CodigoArea is mapped only as a plain column, because this map configures no
            // relationship for it.
            this.Property(t => t.CodigoArea).HasColumnName("CODIGOAREA");
            this.Property(t => t.Latitude).HasColumnName("LATITUDE");
            this.Property(t => t.Longitude).HasColumnName("LONGITUDE");
        }
    }
}
