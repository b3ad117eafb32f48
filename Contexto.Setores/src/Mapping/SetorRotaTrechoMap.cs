/*
 * Entity Framework configuration that maps SetorRotaTrecho to the SETORES_ROTAS_TRECHOS table in
 * the "Firebird" schema, with a database-generated key and a required link to its route.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Setores.Entidades;

namespace Contexto.Setores.Mapping
{
    /// <summary>
    /// Maps the stretches of a route to SETORES_ROTAS_TRECHOS.
    /// </summary>
    public class SetorRotaTrechoMap : EntityTypeConfiguration<SetorRotaTrecho>
    {
        public SetorRotaTrechoMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("SETORES_ROTAS_TRECHOS", "Firebird");
            // The database fills CODIGO on insert because the key is marked Identity.
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // CODIGOROTA is the foreign key of the required route relationship, so a stretch
            // cannot be saved without a route.
            this.Property(t => t.CodigoRota).HasColumnName("CODIGOROTA");
            this.Property(t => t.Sequencia).HasColumnName("SEQUENCIA");
            this.Property(t => t.Distancia).HasColumnName("DISTANCIA");

            // Relationships
            this.HasRequired(t => t.SetorRota)
                .WithMany(t => t.SetorRotaTrecho)
                .HasForeignKey(d => d.CodigoRota);
        }
    }
}
