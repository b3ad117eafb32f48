/*
 * Entity Framework configuration that maps SetorRotaTrechoPonto, a latitude/longitude point, to
 * the SETORES_ROTAS_TRECHOS_PONTOS table in the "Firebird" schema, with a database-generated key
 * and an optional link to its stretch.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Setores.Entidades;

namespace Contexto.Setores.Mapping
{
    /// <summary>
    /// Maps the points of a route stretch to SETORES_ROTAS_TRECHOS_PONTOS.
    /// </summary>
    public class SetorRotaTrechoPontoMap : EntityTypeConfiguration<SetorRotaTrechoPonto>
    {
        public SetorRotaTrechoPontoMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("SETORES_ROTAS_TRECHOS_PONTOS", "Firebird");
            // The database fills CODIGO on insert because the key is marked Identity.
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // CODIGOTRECHO is the foreign key of an optional relationship, unlike the required
            // route link on stretches, so a point may be stored without a stretch.
            this.Property(t => t.CodigoTrecho).HasColumnName("CODIGOTRECHO");
            this.Property(t => t.Latitude).HasColumnName("LATITUDE");
            this.Property(t => t.Longitude).HasColumnName("LONGITUDE");
            this.Property(t => t.Sequencia).HasColumnName("SEQUENCIA");

            // Relationships
            this.HasOptional(t => t.SetorRotaTrecho)
                .WithMany(t => t.SetorRotaTrechoPonto)
                .HasForeignKey(d => d.CodigoTrecho);
        }
    }
}
