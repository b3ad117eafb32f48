/*
 * Entity Framework fluent configuration that maps FiscolAppLastModified to table
 * FISCOLAPP_LAST_MODIFIED in schema Firebird, one upper-case column per property. Codigo is the
 * key, and the database generates it on insert, so a value set on a new entity is not sent.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.DemandaTarefa.Entidades.FiscolApp;

namespace Contexto.DemandaTarefa.Mapping.FiscolApp
{
    public class FiscolAppLastModifiedMap : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<FiscolAppLastModified>
    {
        public FiscolAppLastModifiedMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("FISCOLAPP_LAST_MODIFIED", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoUsuario).HasColumnName("CODIGO_USUARIO");
            this.Property(t => t.DataHora).HasColumnName("DATA_HORA");
            this.Property(t => t.TipoInformacao).HasColumnName("TIPO_INFORMACAO");
            // CodigoDemanda and CodigoTarefa are nullable ints, so these two columns accept NULL
            // when a record has no Demanda or Tarefa.
            this.Property(t => t.CodigoDemanda).HasColumnName("CODIGO_DEMANDA");
            this.Property(t => t.CodigoTarefa).HasColumnName("CODIGO_TAREFA");
            this.Property(t => t.Hash).HasColumnName("HASH");
        }
    }
}
