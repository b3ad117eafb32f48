using System.Data.Entity.ModelConfiguration;
using Contexto.RD.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

namespace Contexto.RD.Mapping
{
    /// <summary>
    /// Maps route completion records to SETORES_CUMPRIMENTO, one row for each route and area
    /// combination on a date.
    /// </summary>
    public class SetorCumprimentoMap : EntityTypeConfiguration<SetorCumprimento>
    {

        public SetorCumprimentoMap()
        {
            #region Firebird
            // Primary Key
            HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Encerrado, Minerado and Ativo all share this rule: each is required and must be
            // exactly one fixed-width character.
            this.Property(t => t.Encerrado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.Minerado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.Ativo)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // Table & Column Mappings
            this.ToTable("SETORES_CUMPRIMENTO", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoRota).HasColumnName("CODIGOROTA");
            this.Property(t => t.CodigoSetor).HasColumnName("CODIGOSETOR");
            this.Property(t => t.DataHoraCriacao).HasColumnName("DATAHORA_CRIACAO");
            // DataHoraCriacao and DataCumprimento go to different columns, so the time a record
            // was created is kept separate from the day the route was completed.
            this.Property(t => t.DataCumprimento).HasColumnName("DATA_CUMPRIMENTO");
            this.Property(t => t.DiaSemana).HasColumnName("DIA_SEMANA");
            this.Property(t => t.Encerrado).HasColumnName("ENCERRADO");
            this.Property(t => t.Minerado).HasColumnName("MINERADO");
            this.Property(t => t.Ativo).HasColumnName("ATIVO");
            // The mapping keeps the total and completed Pacman distances in separate columns;
            // neither one is computed from the other here.
            this.Property(t => t.PercursoPacmanTotal).HasColumnName("PERCURSO_PACMAN_TOTAL");
            this.Property(t => t.PercursoPacmanQueimado).HasColumnName("PERCURSO_PACMAN_QUEIMADO");
            #endregion
        }
    }
}
