/*
 * Maps AlarmeEventoSom onto VIEW_ALARMES_EVENTOS_SOM in the Firebird schema, with only a key and a
 * Som column.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.Veiculos.Entidades;

namespace Contexto.Veiculos.Mapping
{
    public class AlarmeEventoSomMap : EntityTypeConfiguration<AlarmeEventoSom>
    {
        public AlarmeEventoSomMap()
        {
            HasKey(t => t.Codigo);
            // Because Codigo is marked as database-generated, Entity Framework reads it from the
            // source and never sends it.
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            
            ToTable("VIEW_ALARMES_EVENTOS_SOM", "Firebird");

            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.Som).HasColumnName("SOM");
        }
    }
}
