/*
 * Maps SetorInconformidadePacman to SETORES_INCONFORM_PACMAN and ties each row to a
 * SetorRotaPacman through CodigoPacman. The SetorRotaPacman navigation and the
 * InconformidadePacmans collection on the other side describe one relationship, so changing either
 * end must keep both lambdas in step.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Setores.Entidades;

namespace Contexto.Setores.Mapping
{
    public class SetorInconformidadePacmanMap : EntityTypeConfiguration<SetorInconformidadePacman>
    {
        public SetorInconformidadePacmanMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Cumprido must be non-null and one character wide; a null value or a value like "AB"
            // (length 2) fails Entity Framework validation before any SQL is sent.
            this.Property(t => t.Cumprido)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // Table & Column Mappings
            this.ToTable("SETORES_INCONFORM_PACMAN", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // CodigoInconformidade is a plain column; no relationship to another entity is
            // configured for it in this map.
            this.Property(t => t.CodigoInconformidade).HasColumnName("CODIGOINCONFORMIDADE");
            // CodigoPacman is also the foreign key of the required relationship declared below, so
            // every row must point at an existing SetorRotaPacman key.
            this.Property(t => t.CodigoPacman).HasColumnName("CODIGOPACMAN");
            this.Property(t => t.Cumprido).HasColumnName("CUMPRIDO");

            // Relationships
            this.HasRequired(t => t.SetorRotaPacman)
                .WithMany(t => t.InconformidadePacmans)
                .HasForeignKey(d => d.CodigoPacman);

        }
    }
}
