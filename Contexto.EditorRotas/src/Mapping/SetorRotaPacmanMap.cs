/*
 * Maps SetorRotaPacman to SETORES_ROTAS_PACMAN in the Firebird schema, keyed by a
 * database-generated Codigo. Each row is tied to its parent SetorRota through CodigoRota, so
 * SetorRota.SetorRotaPacman lists them.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.EditorRotas.Entidades;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.EditorRotas.Mapping
{
    public class SetorRotaPacmanMap : EntityTypeConfiguration<SetorRotaPacman>
    {
        public SetorRotaPacmanMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);
            // As in the other maps, the database generates Codigo and EF reads it back after
            // insert.
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Cumprido is a required, fixed-length, one-character column. EF validation rejects a
            // null or longer value on SaveChanges, and the fixed length selects a fixed-width
            // character type rather than a variable one.
            this.Property(t => t.Cumprido)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // Table & Column Mappings
            this.ToTable("SETORES_ROTAS_PACMAN", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // CODIGOROTA is the foreign key of the required relationship below, so every row must
            // point at an existing SetorRota.
            this.Property(t => t.CodigoRota).HasColumnName("CODIGOROTA");
            this.Property(t => t.Sequencia).HasColumnName("SEQUENCIA");
            this.Property(t => t.Rua).HasColumnName("RUA");
            this.Property(t => t.TransversalInicio).HasColumnName("TRANSVERSAL_INICIO");
            this.Property(t => t.TransversalFim).HasColumnName("TRANSVERSAL_FIM");
            this.Property(t => t.Tipo).HasColumnName("TIPO");
            this.Property(t => t.Raio).HasColumnName("RAIO");
            this.Property(t => t.Latitude).HasColumnName("LATITUDE");
            this.Property(t => t.Longitude).HasColumnName("LONGITUDE");
            this.Property(t => t.CodigoTrecho).HasColumnName("CODIGOTRECHO");
            this.Property(t => t.Cumprido).HasColumnName("CUMPRIDO");
            this.Property(t => t.DataHora).HasColumnName("DATAHORA");
            this.Property(t => t.Ativo).HasColumnName("ATIVO");

            // Relationships
            this.HasRequired(t => t.SetorRota)
                .WithMany(t => t.SetorRotaPacman)
                .HasForeignKey(d => d.CodigoRota);

        }
    }
}
