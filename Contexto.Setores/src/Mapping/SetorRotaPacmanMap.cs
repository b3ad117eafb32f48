using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Setores.Entidades;

namespace Contexto.Setores.Mapping
{
    /// <summary>
    /// Maps the checkpoints (pacmans) of a route to SETORES_ROTAS_PACMAN.
    /// </summary>
    public class SetorRotaPacmanMap : EntityTypeConfiguration<SetorRotaPacman>
    {
        public SetorRotaPacmanMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Cumprido is the only property with facets here: it is required and exactly one fixed
            // character, so a null fails validation on SaveChanges.
            this.Property(t => t.Cumprido)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // Table & Column Mappings
            this.ToTable("SETORES_ROTAS_PACMAN", "Firebird");
            // Codigo is an identity column, so EF leaves it out of the insert and reads the
            // generated value back afterwards.
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // CODIGOROTA is also the key of the required SetorRota link below, so every pacman
            // needs an existing route.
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
                .WithMany(t => t.Pacmans)
                .HasForeignKey(d => d.CodigoRota);
        }
    }
}
