/*
 * Maps temporary route points to the ROTAS_PONTOS_TMP table in the "Firebird" schema for Entity
 * Framework. It gives each property an explicit column name and makes every point belong to
 * exactly one required SetorRotaTemp through CodigoRota.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.EditorRotas.Entidades;
using InfraEstrutura.Geral;

namespace Contexto.EditorRotas.Mapping
{
    public class SetorRotaTrechoPontoTempMap : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<SetorRotaTrechoPontoTemp>
    {
        public SetorRotaTrechoPontoTempMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("ROTAS_PONTOS_TMP",
                "Firebird");
            // Codigo is database-generated, so inserts leave it for the database to assign.
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // This column is also the foreign key declared below, so renaming it affects the
            // relationship too.
            this.Property(t => t.CodigoRota).HasColumnName("CODIGO_ROTA_TMP");
            this.Property(t => t.Latitude).HasColumnName("LATITUDE");
            this.Property(t => t.Longitude).HasColumnName("LONGITUDE");
            this.Property(t => t.Sequencia).HasColumnName("SEQUENCIA");

            // Relationships
            this.HasRequired(t => t.SetorRotaTemp)
                .WithMany(t => t.SetorRotaTrechoPontoTemp)
                .HasForeignKey(d => d.CodigoRota);

        }
    }
}
